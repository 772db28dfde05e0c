/*
 * Runs one gameplay session from the paused objective screen to its result. The "Ok" button starts
 * the vehicle and the gameplay panel. Level completion, time-up and game-over each lead to their
 * own panels. Medals, best times, cash and the unlocked level are saved in PlayerPrefs, and sound
 * and interstitial ads are driven along the way. activatingPanels switches panels by index over
 * the shared panels array. The isTimeUp field is set by TimesUp and cleared by GameOver, and it
 * decides both which rewarded video is shown and whether a watched video grants extra time or
 * another life. The reward callback is subscribed in OnEnable and removed in OnDisable.
 */
using ConsoliDLL.Ads;
using UnityEngine;

public class GeneralController : GameElements
{
    bool isTimeUp;

    private void Awake()
    {
            // Preloads the two rewarded placements that ShowRewardedVideo later shows, only once
            // the ad plugin reports it is initialized.
            if (PluginsInitialization.isPluginInitialized)
            {
                ConsoliAds.Instance.LoadRewarded(3);
                ConsoliAds.Instance.LoadRewarded(5);

            }

    }
    /// <summary>
    /// The event is reached through the type, so it is static. A handler added here keeps being
    /// called until UnRegisterRewardCallBack removes it in OnDisable.
    /// </summary>
    void RegisterRewardCallBack()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent += onRewardedVideoCompleted;

    }

    void OnDisable()
    {
        UnRegisterRewardCallBack();
    }
    void UnRegisterRewardCallBack()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= onRewardedVideoCompleted;
    }

    /// <summary>
    /// The static isRewarded flag lets each shown video grant at most once. ShowRewardedVideo
    /// clears the flag, the first completion grants the reward and sets it, and any repeated
    /// completion is ignored.
    /// </summary>
    void onRewardedVideoCompleted()
    {
        if (!PluginsInitialization.isRewarded)
        {
            GiveReward();
            PluginsInitialization.isRewarded = true;
        }
    }
    /// <summary>
    /// Grants the reward, then resumes play: hides the reward panel, restores timeScale to 1,
    /// returns to the gameplay panel and its music.
    /// </summary>
    public void GiveReward()
    {
        // isTimeUp is true only after TimesUp and false after GameOver, so this branch matches the
        // reward message that ShowRewardVideoPanel displayed.
        if (isTimeUp) // means time is up 
        {
            // overtime reward
            TimeReward();
             
        }
        else   // means game is over
        {
            // player gets one more life
            LifeReward();
            
        }
        game.model.general.RewardVideoPanel.SetActive(false);
        ClosePanels(game.model.general.RewardVideoPanel);
        // Undoes the timeScale of 0 set by TimesUp or GameOverDelay while the reward panel was
        // open.
        Time.timeScale = 1;
        activatingPanels(0);
        // Restarts the gameplay music and unmutes every bike source.
        game.controller.sound.GamePlay();

        // Ends auto-fire on the launcher of the current form: BatLauncher while isBiketoEagle is
        // true, BikeLauncher otherwise.
        if (game.model.transformation.isBiketoEagle)
        {

            game.model.transformation.BatLauncher.AutoShootEnd();
        }
        else
        {
            //Automatic gun shoot end 
            game.model.transformation.BikeLauncher.AutoShootEnd();

        }

        
    }

    /// <summary>
    /// Revives after a game over. In eagle form the vehicle at index 1 gets gravity off and its
    /// Animator and PA_DroneController back on. Both form effects are hidden and HeathSlider is set
    /// to 0.
    /// </summary>
    void LifeReward()
    {
        Debug.Log("In Life Reward Start");

        if (game.model.transformation.isBiketoEagle)
        {
            game.model.general.player_vehicles[1].GetComponent<Rigidbody>().useGravity = false;
            game.model.general.player_vehicles[1].GetComponent<Animator>().enabled = true;
            game.model.general.player_vehicles[1].GetComponent<PA_DroneController>().enabled = true;
        }

        // stop and disable the effect
        game.model.transformation.EagleEffect.SetActive(false);
        game.model.transformation.BikeEffect.SetActive(false);


        // set off Heath
        game.model.general.HeathSlider.value = 0;
        // LevelComplete does nothing while isGameOver is true, so clearing it is what lets the
        // revived run finish the level.
        game.model.general.isGameOver = false;

        Debug.Log("In Life Reward End");
    }
    /// <summary>
    /// Only restarts the level timer through TimerAgain. Panel, time and music restoring are left
    /// to GiveReward.
    /// </summary>
    void TimeReward()
    {
        game.model.general.timer.TimerAgain();
                            Debug.Log("In Time Reward 11111");
    }

    public void WatchVideo()
    {
        ShowRewardedVideo();
    }

    /// <summary>
    /// Shows the rewarded placement for time-up when isTimeUp is true and the one for game-over
    /// otherwise, and does so only when the ad plugin is initialized.
    /// </summary>
    void ShowRewardedVideo()
    {
  
        #region ConsoliAdsCode
        if (PluginsInitialization.isPluginInitialized)
        {
            
                if (isTimeUp)
                {
                     ConsoliAds.Instance.ShowRewardedVideo(3);
                }
                else
                {
                    ConsoliAds.Instance.ShowRewardedVideo(5);
                }
           
        }
        #endregion

        // Cleared after the show call so that onRewardedVideoCompleted grants this video's reward.
        // If it stayed true, the handler would skip it.
        if (PluginsInitialization.isRewarded)
        {
            PluginsInitialization.isRewarded = false;
        }
    }


    /// <summary>
    /// Copies the static level and vehicle choices from the selection screens into the model before
    /// any Start runs. It then restores the saved steer mode, subscribes the reward callback and
    /// hides the remove-ads button if ads were removed.
    /// </summary>
    private void OnEnable()
    {

        game.model.general.selected_level = LevelSelection.levelSelected;
        game.model.general.selected_vehicle = VehicleSelection.selectedVehicle;

        // The LevelView is found as the child of the level view at index selected_level, so child
        // order has to match level numbers.
        if (game.model.level.CurrentLevelInfo == null)
        {
            game.model.level.CurrentLevelInfo = game.view.level.transform.GetChild(game.model.general.selected_level).GetComponent<LevelView>();

        }

        game.view.level.transform.GetChild(game.model.general.selected_level).GetComponent<LevelView>().SetBikeInStart();


        // PlayerPrefs.GetInt returns 0 for a Steer key that was never saved, which selects control
        // set 0.
        SteerControlsSet(PlayerPrefs.GetInt("Steer"));

        RegisterRewardCallBack();

        if(PlayerPrefs.GetInt("RemoveAds") == 1)
        {
            game.model.general.RemoveAdsBtnHide();
        }



    }


    /// <summary>
    /// Opens the session on panel 7, showing the objective text for the selected level. timeScale 0
    /// holds gameplay until the "Ok" button runs StartTheGame.
    /// </summary>
    void Start()
    {

        activatingPanels(7);
        Time.timeScale = 0;

        // Indexed by selected_level, so objectives needs an entry for every level index.
        game.model.general.objText.text = game.model.general.objectives[game.model.general.selected_level];


        game.controller.sound.ObjectiveMenu();

        #region ConsoliAdsCode
        if (PluginsInitialization.isPluginInitialized)
        {
            // Interstitials are shown only when the plugin is initialized and isRemoveAds is
            // false. The same check guards every interstitial in this class.
            if(PluginsInitialization.isRemoveAds == false)
            {
                    ConsoliAds.Instance.ShowInterstitial(3);
            }
        }
        #endregion
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// With a start delay configured, this shows panel 6 and schedules vehicle and gameplay-panel
    /// activation after StartDelayTime. Without one, it does both at once.
    /// </summary>
    public void StartTheGame()
    {
        if (game.model.level.isLevelStartDelay)
        {
            // Invoke looks the methods up by string, so renaming ActivateVehicle or
            // ActivateGamePlayPanel breaks these calls without a compile error.
            Invoke("ActivateVehicle", game.model.level.StartDelayTime);
            Invoke("ActivateGamePlayPanel", game.model.level.StartDelayTime);

            activatingPanels(6);

        }
        else
        {
            ActivateVehicle();
            ActivateGamePlayPanel();
        }


    }

    void ActivateGamePlayPanel()
    {


        activatingPanels(0);
    }

    /// <summary>
    /// Keeps the highest medal value per level under the key "Star" plus the level number. For
    /// example, with 2 saved, a current 3 stores 3 and a current 1 leaves 2.
    /// </summary>
    void SetMedals(int lvl_no, int current_medal)
    {
        if (current_medal >= PlayerPrefs.GetInt("Star" + lvl_no))
        {
            PlayerPrefs.SetInt("Star" + lvl_no, current_medal);
        }
    }

    /// <summary>
    /// Keeps the lowest whole-second time per level under "Time" plus the level number. A stored 0
    /// counts as no time yet, so the first result is always saved. For example, from 0 it stores
    /// 45, then 40 replaces it and 50 does not.
    /// </summary>
    void SetBestTime(int lvl_no, int currentTime)
    {
        if (PlayerPrefs.GetInt("Time" + lvl_no) == 0)
        {
            PlayerPrefs.SetInt("Time" + lvl_no, currentTime);

        }
        else
        {
            if (currentTime <= PlayerPrefs.GetInt("Time" + lvl_no))
            {
                PlayerPrefs.SetInt("Time" + lvl_no, currentTime);
            }

        }
    }

    /// <summary>
    /// Dispatches UI button clicks by name. A name matching no case does nothing.
    /// </summary>
    public void btnEvents(string name)
    {
        switch (name)
        {
            case "Pause":
                // Freezes play, shows panel 1 with the pause music and may show an interstitial.
                Time.timeScale = 0;
                activatingPanels(1);
                game.controller.sound.PauseMenu();

                #region ConsoliAdsCode
                if (PluginsInitialization.isPluginInitialized)
                {
                    if (PluginsInitialization.isRemoveAds == false)
                    {
                            ConsoliAds.Instance.ShowInterstitial(4);
                    }
                }
                #endregion
                break;

            case "Ok":
                // timeScale has to be 1 before StartTheGame, because Invoke runs on scaled time
                // and its delayed calls would never fire while time is frozen.
                Time.timeScale = 1;
                StartTheGame();
                game.model.level.CurrentLevelInfo.ActivateStartingEffect();
                game.controller.sound.GamePlay();
                break;

            case "Resume":
                Time.timeScale = 1;
                activatingPanels(0);
                game.controller.sound.GamePlay();
                break;

            case "Next":
                // Advances the static level choice that OnEnable copies into the model, then loads
                // the "Loading" scene.
                LevelSelection.levelSelected++;
                UnityEngine.SceneManagement.SceneManager.LoadScene("Loading");
                break;

            case "Restart":
                // Time.timeScale persists across scene loads, so it is reset to 1 here or the
                // reloaded scene would start frozen. Home and EndHome do the same.
                Time.timeScale = 1;
                UnityEngine.SceneManagement.SceneManager.LoadScene("GamePlay");
                break;

            case "Home":
                Time.timeScale = 1;
                UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");

                break;
            case "EndHome":
                Time.timeScale = 1;
                UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");
                // Also stops the icon changing that CompletelyLevelEnd starts after level index 9.
                AllGameIcons.instance.StopChangingIcons();
                break;
            case "RateUs":
                Application.OpenURL(ConsoliAds.Instance.RateUsURL());
                // Once RateUs is 1, LikeItDialogue no longer opens the rate prompt.
                PlayerPrefs.SetInt("RateUs", 1);
                break;
            case "Game1":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.othergame.one");
                break;
            case "Game2":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.othergame.two");
                break;
            case "Game3":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.othergame.three");
                break;

            case "Dismiss":

                game.model.general.RateUsDialogue.SetActive(false);

                break;
            case "LikeIt":

                PlayerPrefs.SetInt("RateUs", 1);
                game.model.general.RateUsDialogue.SetActive(false);
                Application.OpenURL(ConsoliAds.Instance.RateUsURL());
                break;
            case "Tilt":
                // Tilt and Buttons both select control set 1, and Steering selects set 0.
                SteerControlsSet(1);
                break;
            case "Steering":
                SteerControlsSet(0);
                break;
            case "Buttons":
                SteerControlsSet(1);
                break;

        }

    }
    /// <summary>
    /// Enables only panels[val] and disables every other panel, so a val outside the array leaves
    /// all panels off. For example, val 2 with five panels turns on index 2 and turns off 0, 1, 3
    /// and 4.
    /// </summary>
    public void activatingPanels(int val)
    {
        for (int i = 0; i < game.model.general.panels.Length; i++)
        {
            if (i == val)
            {
                game.model.general.panels[i].SetActive(true);
            }
            else
            {
                game.model.general.panels[i].SetActive(false);

            }
        }
    }

    public void LevelComplete()
    {
        // Skipped after a game over. Otherwise it saves medals and best time and marks the level
        // complete, which later makes GameOver skip its fail flow.
        if (game.model.general.isGameOver == false)
        {
            activatingPanels(6);
            int medal_val = game.model.general.timer.currentMedals;
            SetMedals(game.model.general.selected_level, medal_val);
            // Floors the float seconds before comparing with the saved best, so 62.9 is saved as
            // 62.
            int time_val = Mathf.FloorToInt(game.model.general.timer.TimeConsumeInLevel);

            SetBestTime(game.model.general.selected_level, time_val);
            game.model.general.timer.isComplete = false;


            if (game.model.level.isLevelEndTime)
            {
                // Invoke runs on scaled time, so the end panels appear EndTime seconds later only
                // while timeScale is above 0.
                Invoke("CompletelyLevelEnd", game.model.level.EndTime);

            }
            else
            {

                CompletelyLevelEnd();

            }

            // Set even while CompletelyLevelEnd is still pending, so a GameOver during the EndTime
            // delay sets isGameOver but shows no fail panels.
            game.model.general.isLevelComplete = true;

            if (game.model.transformation.isBiketoEagle)
            {

                game.model.transformation.BatLauncher.AutoShootEnd();
            }
            else
            {
                //Automatic gun shoot end 
                game.model.transformation.BikeLauncher.AutoShootEnd();

            }

          
        }

    }

    /// <summary>
    /// Banks the cash earned since the last banking into the saved "Cash" total, clears it so it
    /// is banked once, and shows both figures.
    /// </summary>
    public void RewardCalculation(UnityEngine.UI.Text earned, UnityEngine.UI.Text total)
    {
        // Drops the fraction, so 12.7 banks 12. The 0.7 is lost because EarnedCash is reset to 0
        // on the next line.
        int cash = Mathf.FloorToInt(game.model.level.CurrentLevelInfo.EarnedCash);
        game.model.level.CurrentLevelInfo.EarnedCash = 0;
        PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") + cash);
        earned.text = cash.ToString();
        total.text = PlayerPrefs.GetInt("Cash").ToString();
    }


    /// <summary>
    /// Level index 9 shows panel 5 and starts icon changing. Any other level shows panel 2 and may
    /// unlock the next level. Cash is banked into the completion panel texts in both cases.
    /// </summary>
    void CompletelyLevelEnd()
    {
        LikeItDialogue();

        if (game.model.general.selected_level == 9)
        {
            activatingPanels(5);
            AllGameIcons.instance.ChangeRandomIcons();
        }
        else
        {

            // Increments only when the saved Level equals the level just played, so replaying an
            // earlier level unlocks nothing. For example, with Level 3 saved, playing 3 stores 4,
            // and playing 1 leaves 3.
            if(PlayerPrefs.GetInt("Level") == game.model.general.selected_level)
            {
                PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
            }

            activatingPanels(2);
        }

        game.controller.sound.LevelComplete();
        RewardCalculation(game.model.general.EarnedCashComplete, game.model.general.TotalCashComplete);

        // The extra completion text is applied only when the level asks for it.
        if (game.model.level.isLevelCompleteExtraText)
        {
            game.model.level.levelCompleteText.text = game.model.level.CompletedText;
        }


        #region ConsoliAdsCode
        if (PluginsInitialization.isPluginInitialized)
        {
            if (PluginsInitialization.isRemoveAds == false)
            {
                    ConsoliAds.Instance.ShowInterstitial(5);
            }
        }
        #endregion


    }

    /// <summary>
    /// Pauses on panel 4 and shows the time-up reward offer. isTimeUp stays true until GameOver, so
    /// WatchVideo and GiveReward take the extra-time path. Cash is banked here only when
    /// isCalculateAwardOnFailed is set.
    /// </summary>
    public void TimesUp()
    {
        Debug.Log("TimesUp");
        activatingPanels(4);

        Time.timeScale = 0;

        isTimeUp = true;
        ShowRewardVideoPanel(isTimeUp); //true mean is time up .

        if (game.model.general.isCalculateAwardOnFailed)
        {
            RewardCalculation(game.model.general.EarnedCashTimeUp, game.model.general.TotalCashTimeUp);
        }

        #region ConsoliAdsCode
        if (PluginsInitialization.isPluginInitialized)
        {
            if (PluginsInitialization.isRemoveAds == false)
            {
                    ConsoliAds.Instance.ShowInterstitial(5);
            }
        }
        #endregion
    }


    /// <summary>
    /// Turns on exactly one of the two reward messages, chosen by the flag, then shows the reward
    /// panel itself.
    /// </summary>
    void ShowRewardVideoPanel(bool timeupText)
    {
        if (timeupText)
        {
            game.model.general.ForTimeUpReward.SetActive(true);
            game.model.general.ForGameOverReward.SetActive(false);


        }
        else
        {
            game.model.general.ForTimeUpReward.SetActive(false);
            game.model.general.ForGameOverReward.SetActive(true);

        }

        game.model.general.RewardVideoPanel.SetActive(true);
    }

    public void ClosePanels(GameObject panel)
    {
        panel.SetActive(false);
    }

    /// <summary>
    /// Only when the level is not already complete: the fail sound and the transition panel, then
    /// the fail panel, after the game-over delay if there is one.
    /// </summary>
    public void GameOver()
    {
        // Clearing isTimeUp first makes the reward offer and GiveReward take the extra-life path.
        isTimeUp = false;
        // Set even when the level is already complete, which also blocks any later LevelComplete
        // call.
        game.model.general.isGameOver = true;
        if (!game.model.general.isLevelComplete)
        {
            game.controller.sound.LevelFail();
            activatingPanels(6);

            if (game.model.level.isGameOverDelay)
            {
                // timeScale is still 1 at this point, so the scaled-time delay runs.
                Invoke("GameOverDelay", game.model.level.GameOverDelay);

            }
            else
            {
                GameOverDelay();
            }
        }
    }

    /// <summary>
    /// Public and also reached by name through Invoke. It shows fail panel 3, hides the fade and
    /// offers the life reward.
    /// </summary>
    public void GameOverDelay()
    {
        activatingPanels(3);
        game.model.level.FadeInAndOut.gameObject.SetActive(false);



        ShowRewardVideoPanel(isTimeUp); // false means game is over
        // Frozen after the panels are set. GiveReward restores it if the player watches the video.
        Time.timeScale = 0;

        if (game.model.general.isCalculateAwardOnFailed)
        {
            RewardCalculation(game.model.general.EarnedCashFailed, game.model.general.TotalCashFailed);
        }
        if (game.model.level.isLevelFailedExtraText)
        {
            game.model.level.levelFailedText.text = game.model.level.FailedText;
        }

        #region ConsoliAdsCode
        if (PluginsInitialization.isPluginInitialized)
        {
            if (PluginsInitialization.isRemoveAds == false)
            {
                    ConsoliAds.Instance.ShowInterstitial(5);
            }
        }
        #endregion
    }

    /// <summary>
    /// Activates only player_vehicles[selected_vehicle] and caches the saved steer mode in
    /// steerSaved.
    /// </summary>
    public void ActivateVehicle()
    {

        int index = game.model.general.selected_vehicle;
        game.model.general.steerSaved = PlayerPrefs.GetInt("Steer");
        for (int i = 0; i < game.model.general.player_vehicles.Length; i++)
        {
            if (i == index)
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
    /// Saves the mode, then walks steeringControls by index. The selected index gets its pressed
    /// sprite and its gameplay steer object on, and every other index gets its button's disabled
    /// sprite and its steer object off. pressedSprites and GamePlaySteers must be at least as long
    /// as steeringControls.
    /// </summary>
    public void SteerControlsSet(int val) // 0 y stering  1 tilt
    {

        PlayerPrefs.SetInt("Steer", val);

        for (int i = 0; i < game.model.general.steeringControls.Length; i++)
        {
            // Reads back the value just saved, so this compares i with val.
            if (i == PlayerPrefs.GetInt("Steer"))
            {
                game.model.general.steeringControls[i].GetComponent<UnityEngine.UI.Image>().sprite = game.model.general.pressedSprites[i];

                game.model.general.GamePlaySteers[i].SetActive(true);
            }
            else
            {
                game.model.general.steeringControls[i].GetComponent<UnityEngine.UI.Image>().sprite = game.model.general.steeringControls[i].GetComponent<UnityEngine.UI.Button>().spriteState.disabledSprite;

                game.model.general.GamePlaySteers[i].SetActive(false);
            }

        }
    }

    /// <summary>
    /// Opens the rate prompt only after level indices 2 and 6, and only while RateUs is still 0.
    /// Every other level hides it.
    /// </summary>
    public void LikeItDialogue()
    {
        if (game.model.general.selected_level == 2)
        {
            if (PlayerPrefs.GetInt("RateUs") == 0)
            {
                game.model.general.RateUsDialogue.SetActive(true);
            }
        }
        else if (game.model.general.selected_level == 6)
        {
            if (PlayerPrefs.GetInt("RateUs") == 0)
            {
                game.model.general.RateUsDialogue.SetActive(true);
            }
        }
        else
        {
            game.model.general.RateUsDialogue.SetActive(false);
        }
    }



}
