/*
 * Runs the main menu: it restores saved mute and volume settings, shows the first panel and,
 * unless ads were removed, shows ads through the ad plugin. Button clicks arrive in BtnEvents as
 * name strings that load scenes, open links, switch panels (0 main, 1 settings, 2 exit), store the
 * steering choice or toggle mutes, each saved to PlayerPrefs. The volume sliders save their values
 * and set the StartMusicVolume and StartSoundVolume flags to 1, which tells this menu and the
 * level selection to use the saved volumes instead of 0.5.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public GameObject[] panels;
    public GameObject[] steeringControls;
    public AudioSource ad;
    public AudioClip ac;
    public Sprite[] pressedSprites;
    public GameObject btn;
    public Slider musics;
    public Slider sounds;
    public static float musicVolume;
    public static float soundVolume;

    private void Awake()
    {
        // Runs in Awake so the static isRemoveAds is set before Start decides whether to show ads.
        if (PlayerPrefs.GetInt("RemoveAds") == 1)
        {
            PluginsInitialization.isRemoveAds = true;
        }

        RemoveAdsBtn();
    }
    // Start is called before the first frame update
    void Start()
    {
        SoundVolumeSetting();
        if (PlayerPrefs.GetInt("RemoveAds") == 1)
        {
            btn.SetActive(false);
        }
        // A flag of 0 means the slider was never moved, so the menu starts at 0.5 instead of a
        // saved value.
        if(PlayerPrefs.GetInt("StartMusicVolume") == 0)
        {
            Camera.main.GetComponent<AudioSource>().volume = 0.5f;
            musics.value = 0.5f;
        }
        if(PlayerPrefs.GetInt("StartSoundVolume") == 0)
        {
            ad.volume = 0.5f;
            sounds.value = 0.5f;
        }
        activatingPanels(0);

        if (PluginsInitialization.isPluginInitialized && !PluginsInitialization.isRemoveAds)
        {
            ConsoliAds.Instance.ShowInterstitial(0);
            ConsoliAds.Instance.ShowBanner(0);
        }
    }

    /// <summary>
    /// Activates only the panel at val; a val outside the array hides every panel.
    /// </summary>
    void activatingPanels(int val)
    {
        for(int i=0; i < panels.Length; i++)
        {
            if(i == val)
            {
                panels[i].SetActive(true);
            }
            else
            {
                panels[i].SetActive(false);
            }
        }
    }

    public void RemoveAdsBtn()
    {
        if (PlayerPrefs.GetInt("RemoveAds") == 1)
        {
            if(btn.activeSelf)
            {
                btn.SetActive(false);
            }

        }
    }

    /// <summary>
    /// Setting StartMusicVolume to 1 makes later starts use the saved MusicVolume instead of 0.5.
    /// </summary>
    public void onMusicVolumeChange()
    {
        PlayerPrefs.SetInt("StartMusicVolume", 1);
        Camera.main.GetComponent<AudioSource>().volume = musics.value;
        PlayerPrefs.SetFloat("MusicVolume", musics.value);
    }

    public void onSoundVolumeChange()
    {
        PlayerPrefs.SetInt("StartSoundVolume", 1);
        ad.volume = sounds.value;
        PlayerPrefs.SetFloat("SoundVolume", sounds.value);
    }

    /// <summary>
    /// Mute is restored first; volumes and slider positions follow only when their Start flag is 1.
    /// </summary>
    void SoundVolumeSetting()
    {
        // The saved mute states (SoundSystem, MusicSystem: 1 muted) come back with the volumes.
        ad.mute = PlayerPrefs.GetInt("SoundSystem") == 1;
        Camera.main.GetComponent<AudioSource>().mute = PlayerPrefs.GetInt("MusicSystem") == 1;
        if (PlayerPrefs.GetInt("StartMusicVolume") == 1)
        {
            Camera.main.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("MusicVolume");
            musics.value = PlayerPrefs.GetFloat("MusicVolume");
        }
        if (PlayerPrefs.GetInt("StartSoundVolume") == 1)
        {
            ad.volume = PlayerPrefs.GetFloat("SoundVolume");
            sounds.value = PlayerPrefs.GetFloat("SoundVolume");
        }
    }

    /// <summary>
    /// Compares name against fixed strings, so the strings set on the buttons must match exactly;
    /// unknown names only play the click.
    /// </summary>
    public void BtnEvents(string name)
    {
        ad.PlayOneShot(ac);
        if (name == "Play")
        {
            SceneManager.LoadScene("LevelSelection");
        }

        else if (name == "RateUs")
        {
            // Rate and more-apps addresses come from the ad plugin; the Game entries open fixed
            // store pages.
            Application.OpenURL(ConsoliAds.Instance.RateUsURL());
        }
        else if (name == "MoreApp")
        {
            Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
        }

        else if (name == "Game1")
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.trial.xtreme.bike.rally.racing3d");
        }
        else if (name == "Game2")
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.uphill.crane.construction.site");
        }
        else if (name == "Game3")
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.night.police.car.chase.escape3d");
        }
        else if (name == "Settings")
        {
            // Highlights the saved steering choice before showing the settings panel.
            SteerControlsSet(PlayerPrefs.GetInt("Steer"));
            activatingPanels(1);
        }
       
        else if (name == "Exit")
        {
            activatingPanels(2);
            // Starts the exit panel's icon changes, which the No branch stops.
            AllGameIcons.instance.ChangeRandomIcons();
            if (PluginsInitialization.isPluginInitialized && !PluginsInitialization.isRemoveAds)
            {
                    ConsoliAds.Instance.ShowInterstitial(1);
            }
        }

        else if (name == "Yes")
        {
            Application.Quit();
        }
        else if (name == "No")
        {
            activatingPanels(0);
            AllGameIcons.instance.StopChangingIcons();
        }
        else if (name == "Cross")
        {
            activatingPanels(0);
        }
        else if (name == "Tilt")
        {
            SteerControlsSet(1); // Steer control gyroscope....
        }
        else if (name == "Steering")
        {
            SteerControlsSet(0); // Steer control Joystick....
        }
        else if(name == "Buttons")
        {
            // Stores 1 like Tilt, so it highlights the same steering entry.
            SteerControlsSet(1);
        }
        else if (name == "Sounds")
        {
            // Toggles between 0 and 1, where 1 means muted; any other stored value leaves it
            // unchanged.
            if(PlayerPrefs.GetInt("SoundSystem") == 0)
            {
                PlayerPrefs.SetInt("SoundSystem",1);
                ad.mute = true;
            }
            else if (PlayerPrefs.GetInt("SoundSystem") == 1)
            {
                PlayerPrefs.SetInt("SoundSystem", 0);
                ad.mute = false;
            }
        }
        else if (name == "Music")
        {
            if (PlayerPrefs.GetInt("MusicSystem") == 0)
            {
                PlayerPrefs.SetInt("MusicSystem", 1);
                Camera.main.GetComponent<AudioSource>().mute = true;
            }
            else if (PlayerPrefs.GetInt("MusicSystem") == 1)
            {
                PlayerPrefs.SetInt("MusicSystem", 0);
                Camera.main.GetComponent<AudioSource>().mute = false;
            }
        }
    }

    /// <summary>
    /// The saved choice gets its pressed sprite; every other entry shows its Button's disabled
    /// sprite.
    /// </summary>
    public void SteerControlsSet(int val)
    {
        PlayerPrefs.SetInt("Steer", val);
        for (int i = 0; i < steeringControls.Length; i++)
        {
            if (i == PlayerPrefs.GetInt("Steer"))
            {
                steeringControls[i].GetComponent<Image>().sprite = pressedSprites[i];
            }
            else
            {
                steeringControls[i].GetComponent<Image>().sprite = steeringControls[i].GetComponent<Button>().spriteState.disabledSprite;
            }
        }
    }
}
