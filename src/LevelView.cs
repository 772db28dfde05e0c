/*
 * Holds one level's settings and, when enabled, registers itself as the model's CurrentLevelInfo
 * so other components read level data through it. OnEnable copies the start-delay and bike-start
 * flags into the model, switches on permanent objects, and records the enemy total for the kill
 * counter. The starting effect turns on a first object group, swaps to a second group after
 * ChangeBetweenObjectsTime, and switches both off once StartDelayTime passes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelView : GameElements
{
    [Header("Starting Point And Destinations")]
    public Transform StartingPoint;
    public Transform Destinations;
    [Header("Destinations Match")]
    public int currentDestination;
    public int totalDestination;
    [Header("Level Time According to Stars")]
    public float TotalTime;
    public float OneStarDeductionTime;
    public float TwoStarDeductionTime;
    [Header("Level Start Delay... if Any")]
    public bool isStartDelay;
    public float StartDelayTime;
    [Header("Starting Effect Activation Deactivation")]
    public GameObject[] StartingEffectObjects;
    public GameObject[] StartingEffectObjects2;
    public float ChangeBetweenObjectsTime;
    [Header("Total Cash Earned in Level")]
    public float EarnedCash;
    [Header("General Properties")]
    public float EnemyDamage;
    public float MissileDamage;
    public float PlayersHealth;
    public bool is2ndLocation;
    public int EnemyRemainingRange; // Wen to Eagle Transformation then locate Nearby Enemies to this range...
    [Header("Level Start Permanent Activation... if any")]
    public GameObject[] LevelStartActivation;

    public EnemyLocator enemyLocator;
    /// <summary>
    /// Written by EnemyTrigger and read by GunFireScript when aiming.
    /// </summary>
    public Transform CurrentEnemyTarget;

    public bool isBikeInStart;

    public int TotalEnemies;
    public int EnemyKilled;

    /// <summary>
    /// CurrentLevelAllEnemies must run before EnemyCalculator: with TotalEnemies still 0 and 5
    /// enemies alive, the kill count would show -5.
    /// </summary>
    private void OnEnable()
    {
        // Taken from the Destinations children, so each child counts as one destination.
        totalDestination = Destinations.childCount;
        game.model.level.CurrentLevelInfo = this;
        LevelStartCheck();
        LevelStartPermanentActivation();
        SetBikeInStart();
        CurrentLevelAllEnemies();
        EnemyCalculator();
    }

    public void SetBikeInStart()
    {
        game.model.transformation.isStartWithBike = isBikeInStart;
    }

    void CurrentLevelAllEnemies()
    {
        TotalEnemies = enemyLocator.AllEnemies.Count;
        game.model.general.AllEnemiesText.text = TotalEnemies.ToString();
    }

    /// <summary>
    /// Kills are the enemies gone from AllEnemies since OnEnable: 10 at start and 7 left gives 3.
    /// </summary>
    public void EnemyCalculator()
    {
        int currentEnemyRemaining = enemyLocator.AllEnemies.Count;
        EnemyKilled = TotalEnemies - currentEnemyRemaining;

        game.model.general.EnemiesKilledText.text = EnemyKilled.ToString();
    }

    void LevelStartCheck()
    {
        game.model.level.isLevelStartDelay = isStartDelay;
        game.model.level.StartDelayTime = StartDelayTime;
    }

    void LevelStartPermanentActivation()
    {
        for(int i=0; i< LevelStartActivation.Length; i++)
        {
            if(LevelStartActivation[i]!=null)
            {
                LevelStartActivation[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Does nothing unless isStartDelay; both groups are scheduled off at StartDelayTime, whether
    /// or not the swap has happened.
    /// </summary>
    public void ActivateStartingEffect()
    {
        if(isStartDelay)
        {
            ActivateFirstGameObjects();
            Invoke("DeActivateFirstGameObjects", StartDelayTime);
            Invoke("DeActivateSecondGameObjects", StartDelayTime);
        }
    }

    void ActivateFirstGameObjects()
    {
        if (StartingEffectObjects.Length > 0)
        {
            for (int i = 0; i < StartingEffectObjects.Length; i++)
            {
                if (StartingEffectObjects[i] != null)
                {
                    StartingEffectObjects[i].SetActive(true);
                }
            }
        }

        // Mutiple Effects Start Up....
        if (ChangeBetweenObjectsTime >= StartDelayTime)
        {
            ChangeBetweenObjectsTime = StartDelayTime / 2;
        }

        // With no second group the first stays on until StartDelayTime.
        if (StartingEffectObjects2.Length > 0)
        {
            Invoke("ActivateSecondGameObjects", ChangeBetweenObjectsTime);
        }
    }

    void DeActivateFirstGameObjects()
    {
        if (StartingEffectObjects.Length > 0)
        {
            for (int i = 0; i < StartingEffectObjects.Length; i++)
            {
                if (StartingEffectObjects[i] != null)
                {
                    StartingEffectObjects[i].SetActive(false);
                }
            }
        }
    }

    void DeActivateSecondGameObjects()
    {
        if (StartingEffectObjects2.Length > 0)
        {
            for (int i = 0; i < StartingEffectObjects2.Length; i++)
            {
                if (StartingEffectObjects2[i] != null)
                {
                    StartingEffectObjects2[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Hides the first group before showing the second so only one is visible at a time.
    /// </summary>
    void ActivateSecondGameObjects()
    {
        DeActivateFirstGameObjects();
        if (StartingEffectObjects2.Length > 0)
        {
            for (int i = 0; i < StartingEffectObjects2.Length; i++)
            {
                if (StartingEffectObjects2[i] != null)
                {
                    StartingEffectObjects2[i].SetActive(true);
                }
            }
        }
    }

}
