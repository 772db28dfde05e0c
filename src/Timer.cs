using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level clock: counts while isComplete is set, shows the time left as mm:ss and calls TimesUp once
/// it reaches zero. Medals drop from 3 to 2 to 1 as the level's deduction times pass.
/// </summary>
public class Timer : GameElements
{
    public Text timerText;
    public bool isComplete = true;
    public float TimeConsumeInLevel;
    public float timeLeft;
    public int currentMedals = 3;
    bool isTimeUp;

    void Start()
    {
        timeLeft = game.model.level.CurrentLevelInfo.TotalTime;
        ShowTime();
    }

    void Update()
    {
        if (!isComplete || isTimeUp)
        {
            return;
        }
        TimeConsumeInLevel += Time.deltaTime;
        timeLeft -= Time.deltaTime;

        if (TimeConsumeInLevel > game.model.level.CurrentLevelInfo.TwoStarDeductionTime)
        {
            currentMedals = 1;
        }
        else if (TimeConsumeInLevel > game.model.level.CurrentLevelInfo.OneStarDeductionTime)
        {
            currentMedals = 2;
        }

        if (timeLeft <= 0)
        {
            timeLeft = 0;
            isTimeUp = true;
            game.controller.general.TimesUp();
        }
        ShowTime();
    }

    void ShowTime()
    {
        int minutes = Mathf.FloorToInt(timeLeft / 60F);
        int seconds = Mathf.FloorToInt(timeLeft - minutes * 60);
        timerText.text = string.Format("{00:00}:{01:00}", minutes, seconds);
    }

    /// <summary>
    /// The overtime reward: the level's whole time again, and the clock counts on.
    /// </summary>
    public void TimerAgain()
    {
        timeLeft = game.model.level.CurrentLevelInfo.TotalTime;
        isTimeUp = false;
        ShowTime();
    }
}
