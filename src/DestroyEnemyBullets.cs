/*
 * Moves an enemy bullet toward target. When it hits an object tagged Player or ExtraCollider, it
 * reduces the player's health through the shared controller. Enabling it starts a self-restarting
 * movement coroutine and a two-second self-destruct. Every collision destroys it, with a spark on
 * player and traffic hits.
 */
using UnityEngine;
using System.Collections;

public class DestroyEnemyBullets : GameElements
{
	public Transform target;
	Transform _targetFirst;
	public Transform targetFirst
	{
		get
		{
			return _targetFirst;
		}
		set
		{
			_targetFirst = value;
			currentTarget = _targetFirst;
		}
	}
	public GameObject SparkPrefab;
	Transform currentTarget;
	public float forceAmount = 1;
	void OnEnable()
	{
		Invoke("DestroyByTime",2.0f);
		StartCoroutine("MoveBullet");
	}
	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag=="Player" || (collision.gameObject.tag=="ExtraCollider"))
		{
			Debug.Log("Player Collision");
			game.controller.health.ReducePlayersHealth();
			DestroyByTime();
			Instantiate(SparkPrefab, collision.contacts[0].point, Quaternion.identity);
		}
		else
		{
			if(collision.gameObject.tag=="traffic")
			{		
				Instantiate(SparkPrefab,collision.contacts[0].point,Quaternion.identity);
			}
			Debug.Log("Not a Player "+collision.gameObject.name);

			DestroyByTime();
		}

	}

	IEnumerator MoveBullet()
	{
		yield return new WaitForSeconds(0.05f);
		// Every step aims straight at target, so a value given through targetFirst is replaced on
		// the first step.
		currentTarget = target;
		transform.position = Vector3.MoveTowards(transform.position,currentTarget.position,forceAmount*Time.deltaTime);
		transform.LookAt(currentTarget);
		StartCoroutine("MoveBullet");
	}

	void OnDisable()
	{
		StopCoroutine("MoveBullet");
	}
	void DestroyByTime()
	{
		Destroy(this.gameObject);
		CancelInvoke();
	}

}
