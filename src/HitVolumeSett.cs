using UnityEngine;

/// <summary>
/// Sets this object's AudioSource to the saved sound volume each time it is enabled.
/// </summary>
public class HitVolumeSett : GameElements
{
    void OnEnable()
    {
        // If no volume has ever been saved, GetFloat returns 0 and the source is silent.
        GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SoundVolume");    
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
