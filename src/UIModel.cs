using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Music and sound volume sliders.
/// </summary>
public class UIModel : GameElements
{
    // Slider Reference For Musics and Sounds 
    public Slider musics;
    public Slider sounds;
}
