/*
 * Switches audio between the sources held in the sound model. Each state (pause, objective,
 * gameplay, level complete and level fail) puts its clip on one source and stops the other state
 * sources. It also mutes or unmutes the two other sources and every bike source. Volume sliders
 * save their values in PlayerPrefs together with a flag marking them as set. Start applies the
 * saved values, or 0.5 when a flag is absent.
 */
using UnityEngine;

public class SoundController : GameElements
{
    AudioSource[] audio_source;
    // Start is called before the first frame update
    void Start()
    {
        SetVolumeOfSounds();
        SetVolumeOfMusic();

    }

    public void PauseMenu()
    {


        game.model.sounds.PanelsSource.clip = game.model.sounds.PauseMenu;
        game.model.sounds.PanelsSource.Play();
        game.model.sounds.CameraSource.Stop();
        game.model.sounds.LevelsSource.Stop();
        game.model.sounds.OtherSource1.mute = true;
        game.model.sounds.OtherSource2.mute = true;
        game.model.sounds.ButtonSource.Stop();
        StopCarsSounds();
    }
    public void GamePlay()
    {


        game.model.sounds.CameraSource.clip = game.model.sounds.GamePlay;
        game.model.sounds.CameraSource.Play();
        game.model.sounds.OtherSource1.mute = false;
        game.model.sounds.OtherSource2.mute = false;
        game.model.sounds.PanelsSource.Stop();
        game.model.sounds.LevelsSource.Stop();
        game.model.sounds.ButtonSource.Stop();
        PlayCarsSounds();
    }
    public void ObjectiveMenu()
    {


        game.model.sounds.PanelsSource.clip = game.model.sounds.ObjectiveMenu;
        game.model.sounds.PanelsSource.Play();
        game.model.sounds.CameraSource.Stop();
        game.model.sounds.LevelsSource.Stop();
        game.model.sounds.OtherSource1.mute = true;
        game.model.sounds.OtherSource2.mute = true;
        game.model.sounds.ButtonSource.Stop();
        StopCarsSounds();
    }
    public void ButtonClick()
    {
        game.model.sounds.ButtonSource.clip = game.model.sounds.ButtonClick;
        // PlayOneShot lets rapid clicks overlap instead of restarting the clip.
        game.model.sounds.ButtonSource.PlayOneShot(game.model.sounds.ButtonSource.clip);
    }
    public void LevelComplete()
    {

        game.model.sounds.LevelsSource.clip = game.model.sounds.LevelComplete;
        game.model.sounds.LevelsSource.Play();
        game.model.sounds.CameraSource.Stop();
        game.model.sounds.PanelsSource.Stop();
        game.model.sounds.OtherSource1.mute = true;
        game.model.sounds.OtherSource2.mute = true;
        game.model.sounds.ButtonSource.Stop();
        StopCarsSounds();
    }
    public void LevelFail()
    {

        game.model.sounds.LevelsSource.clip = game.model.sounds.LevelFailed;
        game.model.sounds.LevelsSource.Play();
        game.model.sounds.CameraSource.Stop();
        game.model.sounds.PanelsSource.Stop();
        game.model.sounds.OtherSource1.mute = true;
        game.model.sounds.OtherSource2.mute = true;
        game.model.sounds.ButtonSource.Stop();
        StopCarsSounds();
    }

    public void OtherSource1()
    {

        game.model.sounds.OtherSource1.PlayOneShot(game.model.sounds.OtherClip1);
    }

    public void OtherSource2()
    {

        game.model.sounds.OtherSource2.PlayOneShot(game.model.sounds.OtherClip2);
    }

    public void OtherSource2Stop()
    {
        game.model.sounds.OtherSource2.Stop();
    }


    public void PlayTransformationSound()
    {
        game.model.sounds.TransformationSource.PlayOneShot(game.model.sounds.transformationSound);   
    }

    public void onMusicVolumeChange()
    {

        // The flag separates a saved 0 from a value that was never saved, since GetFloat returns 0
        // for a missing key.
        PlayerPrefs.SetInt("StartMusicVolume", 1);
        PlayerPrefs.SetFloat("MusicVolume", game.model.ui.musics.value);
        SetVolumeOfMusic();

    }
    public void onSoundVolumeChange()
    {

        PlayerPrefs.SetInt("StartSoundVolume", 1);
        PlayerPrefs.SetFloat("SoundVolume", game.model.ui.sounds.value);
        SetVolumeOfSounds();

    }

    public void StopConstructionSound()
    {
        game.model.sounds.OtherSource2.Stop();
    }

    /// <summary>
    /// Effect sources take the saved value directly, and the transformation source gets twice it.
    /// For example, 0.4 gives 0.8, and the default 0.5 gives 1. Bike sources get the same value
    /// through ChangeSoundSetting.
    /// </summary>
    public void SetVolumeOfSounds()
    {
        if (PlayerPrefs.GetInt("StartSoundVolume") == 1)
        {
            game.model.ui.sounds.value = PlayerPrefs.GetFloat("SoundVolume");
            game.model.sounds.LevelsSource.volume = PlayerPrefs.GetFloat("SoundVolume");
            game.model.sounds.ButtonSource.volume = PlayerPrefs.GetFloat("SoundVolume");
            game.model.sounds.OtherSource1.volume = PlayerPrefs.GetFloat("SoundVolume");
            game.model.sounds.OtherSource2.volume = PlayerPrefs.GetFloat("SoundVolume");
            game.model.sounds.TransformationSource.volume = PlayerPrefs.GetFloat("SoundVolume") * 2;
            ChangeSoundSetting(PlayerPrefs.GetFloat("SoundVolume"));
        }
        else
        {
            game.model.ui.sounds.value = 0.5f;
            game.model.sounds.LevelsSource.volume = 0.5f;
            game.model.sounds.ButtonSource.volume = 0.5f;
            game.model.sounds.OtherSource1.volume = 0.5f;
            game.model.sounds.OtherSource2.volume = 0.5f;
            game.model.sounds.TransformationSource.volume = 1;
            ChangeSoundSetting(0.5f);
        }

    }
    public void ChangeSoundSetting(float _val)
    {
        for (int i = 0; i < game.model.sounds.BikeSources.Length; i++)
        {
            game.model.sounds.BikeSources[i].GetComponent<AudioSource>().volume = _val;
        }
    }

    /// <summary>
    /// Music volume covers CameraSource and PanelsSource, the two sources the state methods use for
    /// music.
    /// </summary>
    public void SetVolumeOfMusic()
    {
        if (PlayerPrefs.GetInt("StartMusicVolume") == 1)
        {
            game.model.ui.musics.value = PlayerPrefs.GetFloat("MusicVolume");
            game.model.sounds.CameraSource.volume = PlayerPrefs.GetFloat("MusicVolume");
            game.model.sounds.PanelsSource.volume = PlayerPrefs.GetFloat("MusicVolume");
        }
        else
        {
            game.model.ui.musics.value = 0.5f;
            game.model.sounds.CameraSource.volume = 0.5f;
            game.model.sounds.PanelsSource.volume = 0.5f;
        }

    }

    /// <summary>
    /// Mutes rather than stops, so the bike sources keep playing silently and carry on at their
    /// current position when PlayCarsSounds unmutes them.
    /// </summary>
    public void StopCarsSounds()
    {
        for (int i = 0; i < game.model.sounds.BikeSources.Length; i++)
        {
            game.model.sounds.BikeSources[i].GetComponent<AudioSource>().mute = true;

        }
    }
    public void PlayCarsSounds()
    {
        for (int i = 0; i < game.model.sounds.BikeSources.Length; i++)
        {
            game.model.sounds.BikeSources[i].GetComponent<AudioSource>().mute = false;

        }
    }

}
