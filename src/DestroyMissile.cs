/*
 * Guides a missile toward targetFirst and then toward target, and it explodes on impact. An enemy
 * hit applies missile damage and attaches a blast to the enemy. A traffic hit stops the vehicle's
 * spline movement, makes its Rigidbody dynamic, pushes it with an explosion force and starts its
 * four-second DestroyGameObject timer. The missile destroys itself after eight seconds or on any
 * collision.
 */
using UnityEngine;
using System.Collections;

public class DestroyMissile : MonoBehaviour
{
	public Transform target;
	public Transform _targetFirst;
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
	public GameObject MissileBlastPrefab;
	Transform currentTarget;
	public float forceAmount = 100;
	void OnEnable()
	{
		Invoke("DestroyByTime",8.0f);
		StartCoroutine("MoveMissile");
	}
	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag=="Enemy")
		{
			Debug.Log("Enemy Collision");
			collision.gameObject.GetComponent<EnemyHealthManager>().EnemyHealthBarMissile();
			DestroyByTime();
			Instantiate(MissileBlastPrefab,collision.contacts[0].point,Quaternion.identity,collision.transform);
		}
		else
		{
			if(collision.gameObject.tag=="traffic")
			{
				SWS.splineMove sp = collision.gameObject.GetComponent<SWS.splineMove>();
				sp.Pause(0);
				// The splineMove is paused and then removed, so the vehicle stops following its
				// path. Traffic objects must have splineMove, Rigidbody and DestroyGameObject
				// components.
				Destroy(collision.gameObject.GetComponent<SWS.splineMove>());
				collision.gameObject.GetComponent<Rigidbody>().isKinematic = false;
				collision.gameObject.GetComponent<Rigidbody>().AddExplosionForce(10f, this.transform.position, 200, 3.0f, ForceMode.Impulse); 
				// delayTime is set before enabling, because DestroyGameObject reads it in
				// OnEnable.
				collision.gameObject.GetComponent<DestroyGameObject>().delayTime = 4f;
				collision.gameObject.GetComponent<DestroyGameObject>().enabled = true;
			}
			Debug.Log("Not an Enemy "+collision.gameObject.name);
			// A blast on the road is left unparented. On anything else it is parented to the hit
			// object, so it moves with it.
			if(collision.gameObject.tag!="road")
			{
				Instantiate(MissileBlastPrefab,collision.contacts[0].point,Quaternion.identity,collision.transform);
			}
			else
			{
				Instantiate(MissileBlastPrefab,collision.contacts[0].point,Quaternion.identity);
			}
			DestroyByTime();
		}
	}
	IEnumerator AgainStartTraffic(SWS.splineMove sp,float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		sp.Resume();
		Debug.Log("StartingAgain");
	}
	IEnumerator MoveMissile()
	{
		yield return new WaitForSeconds(0.05f);
		// After getting within one unit of targetFirst, the missile steers toward target.
		if(Vector3.Distance(transform.position,targetFirst.position) < 1)
		{
			currentTarget = target;
		}
		transform.position = Vector3.MoveTowards(transform.position,currentTarget.position,forceAmount*Time.deltaTime);
		transform.LookAt(currentTarget);
		StartCoroutine("MoveMissile");
	}
	
	void OnDisable()
	{
		StopCoroutine("MoveMissile");
	}
	void DestroyByTime()
	{
		Destroy(this.gameObject);
		CancelInvoke();
	}
}
