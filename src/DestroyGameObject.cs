/*
 * Destroys its game object delayTime seconds after each time the component is enabled.
 */
using UnityEngine;

public class DestroyGameObject : MonoBehaviour {

	[HideInInspector]
	public float delayTime;
	void OnEnable()
    {
		Invoke("DestroyObj",delayTime);
	}

	void DestroyObj()
    {
		Destroy(gameObject);
	}
}
