/*
 * Destroys its own game object lifeTime seconds after it starts, using Start as a coroutine.
 */
using UnityEngine;
using System.Collections;

public class DecalDestroyer : MonoBehaviour {

	public float lifeTime = 5;
	
	IEnumerator Start () {
		yield return new WaitForSeconds(lifeTime);
		Destroy(gameObject);
	}

}
