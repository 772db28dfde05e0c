/*
 * Prepares the selected level when the scene starts and walks its destinations in order. Start
 * shows only the level child matching selected_level and moves the selected vehicle to that
 * level's StartingPoint. It then shows the current destination marker. Each
 * ActivateNextDestinationPoint call completes the current destination and either shows the next
 * marker or, after the last one, hands off to the general controller's LevelComplete.
 */
using UnityEngine;

public class LevelController : GameElements
{
    bool isControlSwitch;
    // Start is called before the first frame update

    void OnEnable()
    {

    }
    void Start()
    {
        // Relies on selected_level, selected_vehicle and CurrentLevelInfo already being set, which
        // GeneralController does in OnEnable.
        ActivateTheSelectedLevel();
        SetTheActiveLevelStartingPosition();
        NextPointerActivation();

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ActivateTheSelectedLevel()
    {

        for (int i = 0; i < game.view.level.transform.childCount; i++)
        {
            if (i == game.model.general.selected_level)
            {
                game.view.level.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                game.view.level.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    public void SetTheActiveLevelStartingPosition()
    {
        game.model.general.player_vehicles[game.model.general.selected_vehicle].GetComponent<Transform>().position = game.view.level.transform.GetChild(game.model.general.selected_level).GetComponent<LevelView>().StartingPoint.GetComponent<Transform>().position;
        game.model.general.player_vehicles[game.model.general.selected_vehicle].GetComponent<Transform>().rotation = game.view.level.transform.GetChild(game.model.general.selected_level).GetComponent<LevelView>().StartingPoint.GetComponent<Transform>().rotation;
    }

    /// <summary>
    /// Shows only the Destinations child at currentDestination and hides all the others.
    /// </summary>
    void NextPointerActivation()
    {
        for (int i = 0; i < game.model.level.CurrentLevelInfo.Destinations.childCount; i++)
        {
            if (i == game.model.level.CurrentLevelInfo.currentDestination)
            {
                game.model.level.CurrentLevelInfo.Destinations.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                game.model.level.CurrentLevelInfo.Destinations.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    public void ActivateNextDestinationPoint()
    {
        game.model.level.CurrentLevelInfo.Destinations.transform.GetChild(game.model.level.CurrentLevelInfo.currentDestination).GetComponent<DestinationInfo>().DestinationComplete();
        game.model.level.CurrentLevelInfo.currentDestination++;


        // Reaching totalDestination ends the level. With 3 destinations, the third call moves the
        // index from 2 to 3 and calls LevelComplete instead of showing a marker.
        if (game.model.level.CurrentLevelInfo.currentDestination == game.model.level.CurrentLevelInfo.totalDestination)
        {
            game.controller.general.LevelComplete();
        }
        else
        {

            NextPointerActivation();
        }
    }
}
