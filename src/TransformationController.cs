/*
 * Switches the player between the bike at player_vehicles index 0 and the eagle at index 1.
 * TranfrmationAction hides the current vehicle, puts the transformation animator at its pose and
 * starts the animation. BikeToEagle then sets the flag and runs Transformation, which activates
 * the new vehicle at the animator's pose and swaps controls, main-camera scripts and locator
 * markers. currentPlayer tracks the single active vehicle, and assigning it deactivates the
 * previous one. Start picks the starting form from isStartWithBike.
 */
using UnityEngine;

public class TransformationController : GameElements
{
    public int _currentPlayerIndex;
    public GameObject _currentPlayer;
    /// <summary>
    /// The setter clamps to a valid vehicle index, so 5 with two vehicles becomes 1 and -1 becomes
    /// 0. It then makes that vehicle current through currentPlayer.
    /// </summary>
    public int currentPlayerIndex
    {
        get
        {
            return _currentPlayerIndex;
        }
        set
        {
            value = Mathf.Clamp(value, 0, game.model.general.player_vehicles.Length - 1);
            _currentPlayerIndex = value;
            currentPlayer = game.model.general.player_vehicles[value];
        }
    }
    /// <summary>
    /// The getter fills the field from currentPlayerIndex when it is empty. The setter deactivates
    /// the previous vehicle before activating the new one, and a null value fails at the SetActive
    /// call.
    /// </summary>
    public GameObject currentPlayer
    {
        get
        {
            if(_currentPlayer == null)
            {
                _currentPlayer = game.model.general.player_vehicles[currentPlayerIndex];
            }

            return _currentPlayer;
        }
        set
        {
            if (_currentPlayer != null)
            {
                _currentPlayer.SetActive(false);
            }

            _currentPlayer = value;
            _currentPlayer.SetActive(true);
        }
    }


    private void Start()
    {
        SelectedPlayerActivationWithControls();
    }

    /// <summary>
    /// Commits the form given by status, hides the animator and builds the final vehicle through
    /// Transformation.
    /// </summary>
    public void BikeToEagle(bool status)
    {
        game.model.transformation.isBiketoEagle = status;
        game.model.transformation.transformationAnimator.gameObject.SetActive(false);
        Transformation();

        Debug.Log("CallBacks");


    }


    /// <summary>
    /// Sets selected_vehicle and isBiketoEagle directly, then lets the currentPlayer setter show
    /// the chosen vehicle. currentPlayerIndex is not changed here.
    /// </summary>
    public void SelectedPlayerActivationWithControls()
    {
        if (game.model.transformation.isStartWithBike)
        {
            game.model.general.player_vehicles[1].SetActive(false); // eagle is off
            game.model.general.selected_vehicle = 0; // selecting bike 
            game.model.transformation.isBiketoEagle = false;

            currentPlayer.SetActive(false);
            currentPlayer = game.model.general.player_vehicles[0];
            BikeSettings();
        }
        else
        {

            game.model.general.player_vehicles[0].SetActive(false); // bike is off 
            game.model.general.selected_vehicle = 1; // selecting eagle
            game.model.transformation.isBiketoEagle = true;

            currentPlayer.SetActive(false);
            currentPlayer = game.model.general.player_vehicles[1];
            EagleSettings();
        }
    }

    /// <summary>
    /// Copies the current vehicle's pose to the animator, hides the vehicle and plays the animation
    /// toward status. The caller passes the opposite of the current form, so the flag set here
    /// still names the form being left.
    /// </summary>
    public void BikeToEagleStatus(bool status)
    {
        game.model.transformation.transformationAnimator.transform.position = currentPlayer.transform.position;
        game.model.transformation.transformationAnimator.transform.rotation = currentPlayer.transform.rotation;

        currentPlayer.SetActive(false);
        game.model.transformation.transformationAnimator.gameObject.SetActive(true);
        game.model.transformation.transformationAnimator.SetBool("BikeToEagle", status);
        game.model.transformation.isBiketoEagle = !status;


    }


    /// <summary>
    /// Passes the opposite of the current form as the animation target, plays the sound and shows
    /// the transformation camera, which Bike and Eagle hide again.
    /// </summary>
    public void TranfrmationAction()
    {


        if (game.model.transformation.isBiketoEagle)
            BikeToEagleStatus(false);
        else
            BikeToEagleStatus(true);

        game.controller.sound.PlayTransformationSound();

        //Transformation Camera Will Activate on transformation Event .. 

        game.model.transformation.TransformationCamera.SetActive(true);
    }


    Transform CurrentTransform()
    {
        if (game.model.transformation.isBiketoEagle)
        {

            return game.model.transformation.transformationAnimator.transform;
        }
        else
        {

            return game.model.transformation.transformationAnimator.transform;
        }
    }

    /// <summary>
    /// Activates and returns the vehicle opposite to the flag: index 0 when isBiketoEagle is true,
    /// index 1 otherwise.
    /// </summary>
    GameObject CurrentPlayer()
    {


        if (game.model.transformation.isBiketoEagle)
        {
            ActivationCurrentPlayer(0);

            return game.model.general.player_vehicles[0];
        }
        else
        {

            ActivationCurrentPlayer(1);
            return game.model.general.player_vehicles[1];
        }


    }

    void ActivationCurrentPlayer(int val)
    {


        for (int i = 0; i < game.model.general.player_vehicles.Length; i++)
        {
            if (i == val)
            {
                game.model.general.player_vehicles[i].SetActive(true);
            }
            else
            {


                game.model.general.player_vehicles[i].SetActive(false);
            }
        }

    }



    /// <summary>
    /// Picks the vehicle from isBiketoEagle and makes it current, which deactivates the previous
    /// one. Bike or Eagle then places it and sets up controls.
    /// </summary>
    void Transformation()
    {



        // It will be activate at the finish of the Transition Animation event

        game.model.general.player_vehicles[currentPlayerIndex].SetActive(true);
        //-----------------------

        if (!game.model.transformation.isBiketoEagle)
        {

            // EagleToBike

            currentPlayer = game.model.general.player_vehicles[0];
            Bike();
        }


        else
        {

            // BikeToEagle

            currentPlayer = game.model.general.player_vehicles[1];
            Eagle();
        }


        Debug.Log(currentPlayer);
    }



    /// <summary>
    /// Puts the bike at the animator's exact pose, switches to bike controls and BikeCamera, hides
    /// the transformation camera and points the enemy locator at the bike markers.
    /// </summary>
    void Bike()
    {
        currentPlayer.transform.position = game.model.transformation.transformationAnimator.transform.position;
        currentPlayer.transform.rotation = game.model.transformation.transformationAnimator.transform.rotation;



        game.model.transformation.EagleControls.SetActive(false);
        game.model.transformation.BikeControls.SetActive(true);



        // Both camera scripts sit on the main camera, and exactly one of them is left enabled.
        Camera.main.GetComponent<BikeCamera>().enabled = true;
        Camera.main.GetComponent<PA_DroneCamera>().enabled = false;

        game.model.transformation.TransformationCamera.SetActive(false);
        game.model.level.CurrentLevelInfo.enemyLocator.GreenLocator = game.model.general.GreenLocatorBike;
        game.model.level.CurrentLevelInfo.enemyLocator.RedLocator = game.model.general.RedLocatorBike;

    }

    /// <summary>
    /// Start-time setup for the bike. It copies no pose and leaves TransformationCamera as it is,
    /// unlike EagleSettings.
    /// </summary>
    void BikeSettings()
    {
        game.model.general.player_vehicles[0].SetActive(true);
        game.model.general.player_vehicles[1].SetActive(false);

        game.model.transformation.EagleControls.SetActive(false);
        game.model.transformation.BikeControls.SetActive(true);



        Camera.main.GetComponent<BikeCamera>().enabled = true;
        Camera.main.GetComponent<PA_DroneCamera>().enabled = false;

        game.model.level.CurrentLevelInfo.enemyLocator.GreenLocator = game.model.general.GreenLocatorBike;
        game.model.level.CurrentLevelInfo.enemyLocator.RedLocator = game.model.general.RedLocatorBike;

    }




    void EagleSettings()
    {
        game.model.general.player_vehicles[0].SetActive(false);
        game.model.general.player_vehicles[1].SetActive(true);

        game.model.transformation.EagleControls.SetActive(true);
        game.model.transformation.BikeControls.SetActive(false);


        Camera.main.GetComponent<PA_DroneCamera>().enabled = true;
        Camera.main.GetComponent<BikeCamera>().enabled = false;


        game.model.transformation.TransformationCamera.SetActive(false);//Deactivate Transformation Camera In Start 
        game.model.level.CurrentLevelInfo.enemyLocator.GreenLocator = game.model.general.GreenLocatorEagle;
        game.model.level.CurrentLevelInfo.enemyLocator.RedLocator = game.model.general.RedLocatorEagle;
    }
    /// <summary>
    /// Places the eagle 3 units above the animator's position with the same rotation, so an
    /// animator at y 10 puts it at y 13.
    /// </summary>
    void Eagle()
    {
        Vector3 position = game.model.transformation.transformationAnimator.transform.position;

        currentPlayer.transform.position = new Vector3(position.x, position.y+3, position.z);
        currentPlayer.transform.rotation = game.model.transformation.transformationAnimator.transform.rotation;

        game.model.transformation.EagleControls.SetActive(true);
        game.model.transformation.BikeControls.SetActive(false);


        Camera.main.GetComponent<PA_DroneCamera>().enabled = true;
        Camera.main.GetComponent<BikeCamera>().enabled = false;

        game.model.transformation.TransformationCamera.SetActive(false);//Deactivate Transformation Camera In Start 

        game.model.level.CurrentLevelInfo.enemyLocator.GreenLocator = game.model.general.GreenLocatorEagle;
        game.model.level.CurrentLevelInfo.enemyLocator.RedLocator = game.model.general.RedLocatorEagle;


    }





    /// <summary>
    /// Empty: animation events naming these two methods call them and nothing happens.
    /// </summary>
    public void TransformationFromBikeToEagle() // animation event for scaling
    {
        // Animation Event 
    }

    public void TransformationFromEagleToBike()
    {
        // Animation Event 

    }

}
