/*
 * Each frame, checks how far the object has moved from its start and, beyond the limit, resets the
 * drone and runs the teleport effects.
 */
using UnityEngine;

public class PA_DroneDistanceLimit : MonoBehaviour
{
	Vector3 startPosition;
	PA_DroneController droneScript;
	public PA_CameraTeleportEffect teleportScript;
	public float distanceLimit = 100f;
	void Start ()
	{
		// Captured once, so distance is measured from the spawn position.
		startPosition = transform.position;
		droneScript = transform.GetComponent<PA_DroneController>();
		
	}
	
	void Update ()
	{
		float dist = Vector3.Distance(startPosition, transform.position);
		if (dist > distanceLimit)
        {
            droneScript.ResetDronePosition();
            teleportScript.StartEffects();//Activate Camera Effect
            teleportScript.StopEffects();
        }


	}
}
