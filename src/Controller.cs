using UnityEngine;

/// <summary>
/// Root holding every controller, reached as game.controller.
/// </summary>
public class Controller : GameElements
{
    public GeneralController general;
    public LevelController level;
    public SoundController sound;
    public TransformationController tranformation;
    public PlayerHealthManager health;
}
