/*
 * Per-level settings: flags paired with delay times for the start, end and game-over effects, a
 * fade animator, optional failed and completed texts, and the current level's info.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelModel : GameElements
{
    [Header("Simple Without Activation, Deactivation and Effects")]
    public bool isSimple;

    [Header("Level Start Effect Time")]
    public bool isLevelStartDelay;
    public float StartDelayTime;

    [Header("Level End Effect Time")]
    public bool isLevelEndTime;
    public float EndTime;

    [Header("GameOver Delay Time")]
    public bool isGameOverDelay;
    public float GameOverDelay;

    [Header("Animator for Fade in and Out")]
    public Animator FadeInAndOut;

    [Header("Level Failed Text Area if Available")]
    public bool isLevelFailedExtraText;
    public Text levelFailedText;
    public string FailedText;

    [Header("Level Complete Text Area if Available")]
    public bool isLevelCompleteExtraText;
    public Text levelCompleteText;
    public string CompletedText;

    /// <summary>
    /// Other scripts read CurrentEnemyTarget and PlayersHealth from this through game.model.level.
    /// </summary>
    public LevelView CurrentLevelInfo;
}
