/*
 * Fires enemy bullets at the current player while ifinRange is set, at most one shot every 0.6
 * seconds.
 */
using UnityEngine;

public class EnemyShooting : GameElements {

	bool isAllow;
	public GameObject EnemyBullet;
	public Transform startPosition;
	public Transform MissileTargetArea;

	public Transform target;
	public float ForceAmount;

	public GameObject shotEffect;
	public bool ifinRange;

	void Start ()
	{
		AllowAgain();
	}

	void AllowAgain()
	{
		// The target is refreshed from the current player before each shot is allowed, so a
		// vehicle swap is picked up on the next shot.
		target = game.controller.tranformation.currentPlayer.transform;
		isAllow = true;
	}
	void Update()
	{
		if(ifinRange)
		{
			if(isAllow)
			{
				GameObject bullet = Instantiate(EnemyBullet,startPosition.position,Quaternion.identity);
				bullet.GetComponent<DestroyEnemyBullets>().target = target;
				bullet.GetComponent<DestroyEnemyBullets>().forceAmount = ForceAmount;
				isAllow = false;
				Invoke("AllowAgain",0.6f);
				shotEffect.SetActive(true);
			}
		}
		
	}


}
