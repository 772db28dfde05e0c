/*
 * Tracks an enemy's health out of 200 and shrinks its health bar to match. On death it removes the
 * enemy from its parent EnemyLocator's lists, stops its AI, hides it after three seconds and
 * checks whether the level is complete.
 */
using UnityEngine;

public class EnemyHealthManager : GameElements {

	float health = 200;
	public Transform healthBar;
	public GameObject BlastEffect;

	EnemyLocator enemyLocator;
	public GameObject AutoAimObject;
	bool isDead;

	void Start ()
	{
		healthBar.transform.localScale = new Vector3(1,1,1);
		// The enemy must be a direct child of an object that holds an EnemyLocator.
		enemyLocator = transform.parent.GetComponent<EnemyLocator>();
	}

	public void EnemyHealthBarBullets()
	{
		health-=game.model.level.CurrentLevelInfo.EnemyDamage;
		// Anything below 1 is clamped to 0, so the bar never scales negative and death uses the
		// same threshold.
		if(health < 1)
		{
			health = 0;
		}
		// Bar width is health divided by 200. After 150 damage from full, health is 50 and the
		// scale is 0.25.
		healthBar.transform.localScale = new Vector3(health/200,1,1);
		CheckDeath();
	}
	public void EnemyHealthBarMissile()
	{
		health-=game.model.level.CurrentLevelInfo.MissileDamage;
		if(health < 1)
		{
			health = 0;
		}
		healthBar.transform.localScale = new Vector3(health/200,1,1);
		CheckDeath();
	}
	public void CheckDeath()
	{
		if(health < 1)
		{
			Debug.Log("Enemy Died");

			if(enemyLocator.AllEnemies.Contains(transform))
			{
				enemyLocator.AllEnemies.Remove(transform);
			}
			if(enemyLocator.CurrentEnemies.Contains(transform))
			{
				enemyLocator.CurrentEnemies.Remove(transform);
			}
			BlastEffect.SetActive(true);
			GetComponent<EnemyAI>().StopingBoth();
			Invoke("DisappearsDead",3.0f);
			CheckRemainingEnemies();
		}
	}
	void DisappearsDead()
	{
		gameObject.SetActive(false);
		game.model.level.CurrentLevelInfo.EnemyCalculator();
		// isDead makes the next-destination check run at most once per enemy. On a second-location
		// level it fires when the remaining count equals EnemyRemainingRange.
		if(!isDead)
		{
			if(game.model.level.CurrentLevelInfo.is2ndLocation)
			{
				if(enemyLocator.AllEnemies.Count == game.model.level.CurrentLevelInfo.EnemyRemainingRange)
				{
					game.controller.level.ActivateNextDestinationPoint();
				}
			}
			isDead = true;
		}
		
	}
	public void CheckRemainingEnemies()
	{
		if(enemyLocator.AllEnemies.Count < 1 && !game.model.general.isLevelComplete)
		{
			Debug.Log("Level Complete");
			game.controller.general.LevelComplete();
		}

	}
}
