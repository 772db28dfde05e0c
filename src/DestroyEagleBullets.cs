/*
 * Steers a bullet first toward targetFirst and then toward target, and damages any Enemy-tagged
 * object it hits. Enabling it starts a self-restarting MoveBullet coroutine and schedules its
 * destruction after two seconds. Any collision destroys it sooner.
 */
using UnityEngine;
using System.Collections;

public class DestroyEagleBullets : MonoBehaviour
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
			// Assigning targetFirst also makes it the current steering target.
			currentTarget = _targetFirst;
		}
	}
	public GameObject SparkPrefab;
	Transform currentTarget;
	public float forceAmount = 100;
	void OnEnable()
	{
		Invoke("DestroyByTime",2.0f);
		StartCoroutine("MoveBullet");
	}
	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag=="Enemy")
		{
			Debug.Log("Enemy Collision");

			collision.gameObject.GetComponent<EnemyHealthManager>().EnemyHealthBarBullets();
			gameObject.tag = "Waste";
			DestroyByTime();
			Instantiate(SparkPrefab, collision.contacts[0].point, Quaternion.identity);
		}
		else
		{
			Debug.Log("Not an Enemy "+collision.gameObject.name);
			DestroyByTime();
		}
	}
	
	IEnumerator MoveBullet()
	{
		yield return new WaitForSeconds(0.05f);
		// Once the bullet is within one unit of targetFirst, it steers toward target for the rest
		// of its flight.
		if(Vector3.Distance(transform.position,targetFirst.position) < 1)
		{
			currentTarget = target;
		}
		// Steps run every 0.05 seconds, but their size uses the frame's deltaTime. For example,
		// forceAmount 100 at 60 fps moves about 1.67 units per step.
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
