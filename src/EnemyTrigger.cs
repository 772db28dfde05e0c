/*
 * Tracks which enemies have the player inside their trigger zone and keeps the level's current
 * target and auto-aim markers in step with that set. Each trigger sits under an enemy whose parent
 * holds the shared EnemyLocator, so every enemy's trigger edits the same CurrentEnemies list.
 * Entering adds the enemy and pauses its AI coroutine, leaving resumes it and removes the enemy,
 * and disabling removes it too. After each change the target becomes the first entry in
 * CurrentEnemies, or null when the list is empty.
 */
using System;
using UnityEngine;

public class EnemyTrigger: GameElements
{
    private EnemyLocator enemyLocator;

    private void Start()                                        
    {
        // The enemy is the direct parent; the locator lives one level above it.
        enemyLocator = transform.parent.parent.GetComponent<EnemyLocator>();
    }

    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        // A dead enemy has left AllEnemies, so it neither shoots again nor becomes the target.
        if (other.tag =="Player" && enemyLocator.AllEnemies.Contains(transform.parent))
        {
            transform.parent.GetComponent<EnemyAI>().StopingCoroutine();
            if (!enemyLocator.CurrentEnemies.Contains(transform.parent))
            {
                enemyLocator.CurrentEnemies.Add(transform.parent);
                // The first enemy entered stays the target; later arrivals only join the list
                // behind it.
                game.model.level.CurrentLevelInfo.CurrentEnemyTarget = enemyLocator.CurrentEnemies[0];
                AutoAimSetup();
            }
        }
    }

    private void AutoAimSetup()
    {
        for(int i=0; i < enemyLocator.AllEnemies.Count; i++)
        {
            if(enemyLocator.CurrentEnemies.Count>0)
            {
                // Only the AllEnemies entry equal to CurrentEnemies[0] shows its marker: with
                // AllEnemies [A, B, C] and CurrentEnemies [C, B], IndexOf gives 2, so only C's
                // marker is on.
                enemyLocator.AllEnemies[i].GetComponent<EnemyHealthManager>().AutoAimObject.SetActive(i==enemyLocator.AllEnemies.IndexOf(enemyLocator.CurrentEnemies[0]));
            }
            else
            {
                enemyLocator.AllEnemies[i].GetComponent<EnemyHealthManager>().AutoAimObject.SetActive(false);
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            if (enemyLocator.AllEnemies.Contains(transform.parent))
            {
                transform.parent.GetComponent<EnemyAI>().StartingCoroutine();
            }
            if (enemyLocator.CurrentEnemies.Contains(transform.parent))
            {
                enemyLocator.CurrentEnemies.Remove(transform.parent);
            }

            if(enemyLocator.CurrentEnemies.Count < 1)
            {
                game.model.level.CurrentLevelInfo.CurrentEnemyTarget = null;
                AutoAimSetup();
            }
            else
            {
                game.model.level.CurrentLevelInfo.CurrentEnemyTarget = enemyLocator.CurrentEnemies[0];
                AutoAimSetup();
            }
        }
    }

    void OnDisable()
    {
        if(enemyLocator.CurrentEnemies.Contains(transform.parent))
        {
            enemyLocator.CurrentEnemies.Remove(transform.parent);
        }

        if(enemyLocator.CurrentEnemies.Count<1)
        {
            if(game!=null)
            {
                game.model.level.CurrentLevelInfo.CurrentEnemyTarget = null;
            }
            
        }
        else
        {
            if (game != null)
            {
                game.model.level.CurrentLevelInfo.CurrentEnemyTarget = enemyLocator.CurrentEnemies[0];
            }
        }

        AutoAimSetup();
    }

}
