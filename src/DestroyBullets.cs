/*
 * Handles a player bullet hitting something. An Enemy-tagged object takes bullet damage through
 * its EnemyHealthManager and gets a spark, traffic gets only a spark, and the bullet is destroyed
 * on every collision.
 */
using UnityEngine;

public class DestroyBullets : MonoBehaviour
{
	#region Variables
	
	public Transform target;
	public GameObject SparkPrefab;
	public float forceAmount = 100;

	#endregion
	

	#region Methods

	void OnEnable()
	{
	}

	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag=="Enemy")
		{
			// Enemy-tagged objects must carry an EnemyHealthManager component.
			collision.gameObject.GetComponent<EnemyHealthManager>().EnemyHealthBarBullets();
			Debug.Log("Enemy Collision");
			Instantiate(SparkPrefab,collision.contacts[0].point,Quaternion.identity);
			DestroyByTime();
		}
		else
		{
			if(collision.gameObject.tag=="traffic")
			{
				Instantiate(SparkPrefab,collision.contacts[0].point,Quaternion.identity);
			}
			Debug.Log("Not an Enemy "+collision.gameObject.name);
			DestroyByTime();
		}
	}
	
	void DestroyByTime()
	{
		Destroy(gameObject,0f);
		CancelInvoke();
	}
	#endregion
}
