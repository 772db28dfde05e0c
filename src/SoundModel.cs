/*
 * Stores the audio sources and clips for music, panels, levels, buttons, transformation and two
 * spare channels, plus the BikeSources objects, for other code to play through.
 */
using UnityEngine;

public class SoundModel : GameElements
{
    [Header("All Audio Sources")]
    public AudioSource CameraSource;
    public AudioSource PanelsSource;
    public AudioSource LevelsSource;
    public AudioSource ButtonSource;
    public AudioSource TransformationSource;
    public AudioSource OtherSource1;
    public AudioSource OtherSource2;

    [Header("All Audio Clips")]
    public AudioClip GamePlay;
    public AudioClip PauseMenu;
    public AudioClip LevelComplete;
    public AudioClip LevelFailed;
    public AudioClip ButtonClick;
    public AudioClip ObjectiveMenu;
    public AudioClip transformationSound;
    public AudioClip OtherClip1;
    public AudioClip OtherClip2;

    public GameObject[] BikeSources;
}
