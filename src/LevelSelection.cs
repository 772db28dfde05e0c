/*
 * Runs the level-selection screen from the saved "Level" value, the highest unlocked level index.
 * Start unlocks pads 0 up to that index, selects it, offers a rewarded-video button on the next
 * pad, scrolls the list and fills medals and best times from PlayerPrefs. A completed rewarded
 * video raises "Level" by one and repeats most of that refresh; the ad callback is attached in
 * OnEnable and detached in OnDisable. Select stores the chosen index in the static levelSelected
 * and loads the Loading scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour
{
    public float best_time;
    public int medals ;
    public int index;
    public int currentLevel;
    public GameObject[] medal_images;
    public GameObject AllLevels;
    public Text[] timmer;
    public GameObject[] Medals;
    public Sprite[] pressedLevels;
    public Sprite[] LevelsimpleSprites;
    public Text timeText;
    public GameObject[] WatchVideoBtns;
    public GameObject LevelLocked;
    /// <summary>
    /// Static, so the chosen index outlives this scene's objects once a new scene loads.
    /// </summary>
    public static int levelSelected;
    public AudioSource ad;
    public AudioClip btnclick;
    public RectTransform Content;
    /// <summary>
    /// False until the first makeLevelSelected call, so the automatic selection in Start plays no
    /// click sound.
    /// </summary>
    bool isFirstTime;

    public Text CurrentLevelBestTime;



    private void Awake()
    {
        if(PluginsInitialization.isPluginInitialized)
        {
            ConsoliAds.Instance.LoadRewarded(2);
        }
        
    }

    private void OnEnable()
    {
        RegisterRewardCallBack();
    }

    void RegisterRewardCallBack()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent += onRewardedVideoCompleted;
    }

    private void OnDisable()
    {
        UnRegisterRewardCallBack();
    }

    void UnRegisterRewardCallBack()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= onRewardedVideoCompleted;
    }

    /// <summary>
    /// isRewarded stops a second completion event from granting another level; MobileVideo clears
    /// it when the next video is requested.
    /// </summary>
    private void onRewardedVideoCompleted()
    {
        if (!PluginsInitialization.isRewarded)
        {
            GiveReward();
            PluginsInitialization.isRewarded = true;
        }
    }

    /// <summary>
    /// Pans the scroll content by saved level while keeping its width at 3100: level 2–3 uses -300
    /// to 2800, 4–5 uses -900 to 2200, 6–7 uses -1800 to 1300 and 8 or more uses -3100 to 0; levels
    /// 0 and 1 leave it unchanged.
    /// </summary>
    public void setLevelPositions()
    {
        if(PlayerPrefs.GetInt("Level") > 1 && PlayerPrefs.GetInt("Level") < 4)
        {
            Content.offsetMin = new Vector2(-300f, Content.offsetMin.y);
            Content.offsetMax = new Vector2(2800f, Content.offsetMax.y);
        }
        else if (PlayerPrefs.GetInt("Level") > 3 && PlayerPrefs.GetInt("Level") < 6)
        {
            Content.offsetMin = new Vector2(-900f, Content.offsetMin.y);
            Content.offsetMax = new Vector2(2200f, Content.offsetMax.y);
        }
        else if (PlayerPrefs.GetInt("Level") > 5 && PlayerPrefs.GetInt("Level") < 8)
        {
            Content.offsetMin = new Vector2(-1800f, Content.offsetMin.y);
            Content.offsetMax = new Vector2(1300f, Content.offsetMax.y);
        }
        else if (PlayerPrefs.GetInt("Level") > 7)
        {
            Content.offsetMin = new Vector2(-3100f, Content.offsetMin.y);
            Content.offsetMax = new Vector2(0f, Content.offsetMax.y);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        SetTheLastUnlockedLevel();
        SoundVolumeSetting();
        GetAllLevelMedals();
        GetAllLevelBestTime();
        setLevelPositions();

        if (PluginsInitialization.isPluginInitialized && !PluginsInitialization.isRemoveAds)
        {
            ConsoliAds.Instance.ShowInterstitial(2);
        }
    }

    void GetAllLevelMedals()
    {
        for(int i = 0; i < AllLevels.transform.childCount; i++)
        {
            // The stored medal count picks which child of Medals[i] to show; with no saved value
            // it is 0, so child 0 appears.
            int medals_temp = PlayerPrefs.GetInt("Star" + i.ToString());
            Medals[i].transform.GetChild(medals_temp).gameObject.SetActive(true);
        }
    }

    void GetAllLevelBestTime()
    {
        for (int i = 0; i < AllLevels.transform.childCount; i++)
        {
            // A saved time of 135 seconds gives 2 minutes and 15 seconds, shown as 02:15.
            int minutes = Mathf.FloorToInt(PlayerPrefs.GetInt("Time" + i) / 60F);
            int seconds = Mathf.FloorToInt(PlayerPrefs.GetInt("Time" + i) - minutes * 60);
            timmer[i].text = string.Format("{00:00}:{01:00}", minutes, seconds);

        }
    }

    /// <summary>
    /// Only the entry matching val is written; an index outside the list leaves the text unchanged.
    /// </summary>
    void GetCurrentLevelBestTime(int val)
    {
        for (int i = 0; i < AllLevels.transform.childCount; i++)
        {
            if(i == val)
            {
                int minutes = Mathf.FloorToInt(PlayerPrefs.GetInt("Time" + i) / 60F);
                int seconds = Mathf.FloorToInt(PlayerPrefs.GetInt("Time" + i) - minutes * 60);
                CurrentLevelBestTime.text = string.Format("{00:00}:{01:00}", minutes, seconds);
            }
        }
    }

    /// <summary>
    /// Saved volumes apply only after the main menu sliders have set the Start flags to 1; until
    /// then both sources use 0.5.
    /// </summary>
    void SoundVolumeSetting()
    {
        if (PlayerPrefs.GetInt("StartMusicVolume") == 1)
        {
            Camera.main.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("MusicVolume");
        }
        else
        {
            Camera.main.GetComponent<AudioSource>().volume = 0.5f;
        }

        if (PlayerPrefs.GetInt("StartSoundVolume") == 1)
        {
            ad.volume = PlayerPrefs.GetFloat("SoundVolume");
        }
        else
        {
            ad.volume = 0.5f;
        }
    }

    public void WatchVideo()
    {
        MobileVideo();        
    }

    void MobileVideo()
    {
        if (PluginsInitialization.isPluginInitialized)
        {
            ConsoliAds.Instance.ShowRewardedVideo(2);
        }

        // Clearing the flag after the request lets the completion callback grant this video's
        // reward.
        if (PluginsInitialization.isRewarded)
        {
            PluginsInitialization.isRewarded = false;
        }
    }

    /// <summary>
    /// Refreshes locks, selection, medals and times for the new value but does not recompute the
    /// scroll position.
    /// </summary>
    public void GiveReward()
    {
        PlayerPrefs.SetInt("Level", (PlayerPrefs.GetInt("Level")) + 1);

        SetTheLastUnlockedLevel();

        SoundVolumeSetting();

        GetAllLevelMedals();

        GetAllLevelBestTime();
    }






    void SetTheLastUnlockedLevel()
    {
        currentLevel = PlayerPrefs.GetInt("Level");
        lockedLevels(currentLevel); // un lock the last played level..... 
        makeLevelSelected(currentLevel); // Set Last Unlocked Level as default selected....
        ShowLevelSelectedSprite(currentLevel);
        // Runs after lockedLevels because it hides the next pad's padlock, which lockedLevels
        // would otherwise show again.
        WatchVideoBtnsDisplay(currentLevel + 1);
    }


    /// <summary>
    /// Iterates over LevelsimpleSprites, so both sprite arrays need one entry per pad.
    /// </summary>
    public void ShowLevelSelectedSprite(int val)
    {
        for(int i = 0; i < LevelsimpleSprites.Length; i++)
        {
            if(i == val)
            {
                AllLevels.transform.GetChild(i).GetComponent<Image>().sprite = pressedLevels[i];
            }
            else
            {
                AllLevels.transform.GetChild(i).GetComponent<Image>().sprite = LevelsimpleSprites[i];
            }
        }
    }

    /// <summary>
    /// Pads 0 through val lose their padlock: with val 3, pads 0–3 are open and the rest locked.
    /// </summary>
    public void lockedLevels(int val)
    {
        for (int i = 0; i < AllLevels.transform.childCount; i++) // var i is represented as level_no in previous codes....
        {
            if (i <= val)
            {
                AllLevels.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
                //AllLevels.transform.GetChild(i).GetChild(0) -> Is for padLock game object
            }
            else
            {
                AllLevels.transform.GetChild(i).GetChild(0).gameObject.SetActive(true);
            }
        }
    }

    public void WatchVideoBtnsDisplay(int val)
    {
        for(int i = 0; i < WatchVideoBtns.Length; i++)
        {
            if(i == val)
            {
                WatchVideoBtns[i].SetActive(true);
            AllLevels.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                WatchVideoBtns[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Indices above the saved level are ignored, so index keeps its previous value.
    /// </summary>
    public void makeLevelSelected(int level_no)
    {
        if(level_no <= PlayerPrefs.GetInt("Level"))
        {
            if(isFirstTime)
            {
                ad.PlayOneShot(btnclick);
            }
            ShowLevelSelectedSprite(level_no);
            GetCurrentLevelBestTime(level_no);
            index = level_no;
            isFirstTime = true;
        }
    }


    public void Select()
    {
        ad.PlayOneShot(btnclick);
        if (index <= currentLevel)
        {
            levelSelected = index;
            SceneManager.LoadScene("Loading");
        }
        else
        {
            LevelLocked.SetActive(true);
        }
    }

    /// <summary>
    /// Cross closes the locked-level popup and resets the selection to the last unlocked level.
    /// </summary>
    public void ChangeEvents(string name)
    {
        ad.PlayOneShot(btnclick);
        if (name == "Cross")
        {
            LevelLocked.SetActive(false);
            SetTheLastUnlockedLevel();
        }
        else if (name == "Back")
        {
            
            SceneManager.LoadScene("MainMenu");
        }
    }

}
