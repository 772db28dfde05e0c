/*
 * Holds the scene references and runtime flags behind the gameplay UI: panels, objective text,
 * steering controls, player vehicles, cash readouts, locators, the health slider, and the reward
 * and remove-ads buttons. Other scripts read and write these fields through game.model.general.
 * For example, PlayerHealthManager fills HeathSlider and sets isGameOver. The only logic here is
 * hiding the remove-ads buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class GeneralModel : GameElements
{
    [Header("Drag Objective Screen Text here")]
    public Text objText;

    [Header("All UI Panels, Pause,Level Complete etc")]
    public GameObject[] panels;

    [Header("Drag the RateUs Dialogue Panel here")]
    public GameObject RateUsDialogue;

    [Header("Objectives of All levels")]
    public string[] objectives;

    [Header("Steering Controls that are on Pause Menu")]
    public GameObject[] steeringControls;

    /// <summary>
    /// PlayerHealthManager treats index 1 as the eagle form and disables its Animator and drone
    /// controller when the player is destroyed.
    /// </summary>
    [Header("Drag all the Player Vehicles")]
    public GameObject[] player_vehicles;

    [Header("Pressed Sprites of Pause Menu Steer Images")]
    public Sprite[] pressedSprites;

    [Header("Timer Script Reference")]
    public Timer timer;


    [Header("Drag GamePlay all Steerings here.")]
    public GameObject[] GamePlaySteers;


    [Header("Shows Which Camera Active")]
    public int camera_no;

    [Header("Shows Which Vehicle is Selected.")]
    public int selected_vehicle;

    [Header("Shows Which Level is Selected.")]
    public int selected_level;

    [Header("Shows Which Steer is Selected By User.")]
    public int steerSaved;

    /// <summary>
    /// PlayerHealthManager sets this after calling GameOver, and its check on this flag keeps the
    /// blast and game over from running again on later hits.
    /// </summary>
    [Header("Game Over Check.")]
    public bool isGameOver;

    [Header("Level Complete Check.")]
    public bool isLevelComplete;

    // For ouput in level complete call
    public Text TotalCashComplete;
    public Text EarnedCashComplete;
    // For ouput in level failed call

    public Text TotalCashFailed;
    public Text EarnedCashFailed;

    // For ouput in level time up call

    public Text TotalCashTimeUp;
    public Text EarnedCashTimeUp;

    public bool isCalculateAwardOnFailed;

    public Text GamePlayCash;
    public Text GamePlayTotalCash;



    public GameObject GreenLocatorBike;
    public GameObject RedLocatorBike;
    public GameObject GreenLocatorEagle;
    public GameObject RedLocatorEagle;
    /// <summary>
    /// Counts damage taken upward from 0 to the level's PlayersHealth rather than showing remaining
    /// health, so reaching the maximum ends the game.
    /// </summary>
    public Slider HeathSlider;

    public GameObject RewardVideoPanel;
    public GameObject ForTimeUpReward;
    public GameObject ForGameOverReward;
    public GameObject[] RemoveAdsBtn;

    public Text AllEnemiesText;
    public Text EnemiesKilledText;

    /// <summary>
    /// Deactivates each entry in order, so a null element throws and leaves the later buttons
    /// visible.
    /// </summary>
    public void RemoveAdsBtnHide()
    {
        for (int i = 0; i < RemoveAdsBtn.Length; i++)
        {
            RemoveAdsBtn[i].SetActive(false);
        }
    }

}
