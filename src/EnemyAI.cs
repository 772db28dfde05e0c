/*
 * Switches an enemy between chasing and shooting the current player. StartingCoroutine and
 * StopingCoroutine swap between two coroutines, and each one restarts itself every 0.3 seconds.
 * One steers the NavMeshAgent toward the player. The other stops the agent and sets the
 * EnemyShooting firing flag. StopingBoth ends both coroutines, clears the firing flag and plays
 * the death animation.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;

public class EnemyAI : GameElements {

	NavMeshAgent nav;
	GameObject _target;
	public GameObject target
	{
		get
		{
			// The player is looked up once and cached, so a later change of current player is not
			// seen here.
			if(_target == null)
			{
				_target = game.controller.tranformation.currentPlayer;
			}
			return _target;
		}
	}
	bool stopEnemy;
	
	void Start ()
	{
		nav = GetComponent<NavMeshAgent>();
	}

	public void StartingCoroutine()
	{
		stopEnemy = false;
		StartCoroutine("StartMovingTowardsPlayer");
		StopCoroutine("EnemyShooting");
	}
	public void StopingCoroutine()
	{
		StopCoroutine("StartMovingTowardsPlayer");
		StartCoroutine("EnemyShooting");
	}
	public void StopingBoth()
	{
		StopCoroutine("StartMovingTowardsPlayer");
		StopCoroutine("EnemyShooting");
		GetComponent<EnemyShooting>().ifinRange = false;
		GetComponent<Animator>().SetBool("isDeath",true);
		
	}
	IEnumerator StartMovingTowardsPlayer()
	{
		nav.Resume();
		nav.destination = target.transform.position;
		transform.LookAt(target.transform);
		GetComponent<Animator>().SetBool("isRunning",true);
		GetComponent<EnemyShooting>().ifinRange = false;
		yield return new WaitForSeconds(0.3f);
		StartCoroutine("StartMovingTowardsPlayer");

	}
	IEnumerator EnemyShooting()
	{
		transform.LookAt(target.transform);
		GetComponent<Animator>().SetBool("isRunning",false);
		GetComponent<Animator>().SetBool("StartShooting",true);
		GetComponent<EnemyShooting>().ifinRange = true;
		nav.Stop();
		yield return new WaitForSeconds(0.3f);
		StartCoroutine("EnemyShooting");
	}
}
