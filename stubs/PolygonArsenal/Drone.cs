// Stand-ins for the drone asset's scripts and the camera rigs: only the members the game calls.
using UnityEngine;

/// Remembers the drone's start pose; ResetDronePosition puts it back and stops its body.
/// While enabled it holds the drone in the air, as a flight controller does: it clears its
/// Rigidbody's velocity each frame and moves nothing else (PlayerController moves the eagle).
public class PA_DroneController : MonoBehaviour
{
    Vector3 startPosition;
    Quaternion startRotation;
    void Start() { startPosition = transform.position; startRotation = transform.rotation; }
    void Update() { StopBody(); }
    public void ResetDronePosition()
    {
        transform.position = startPosition;
        transform.rotation = startRotation;
        StopBody();
    }
    void StopBody()
    {
        Rigidbody body = GetComponent<Rigidbody>();
        if (body != null) body.velocity = Vector3.zero;
    }
}

/// Switches its effect object on and off.
public class PA_CameraTeleportEffect : MonoBehaviour
{
    public GameObject effect;
    public void StartEffects() { effect.SetActive(true); }
    public void StopEffects() { effect.SetActive(false); }
}

public class PA_DroneCamera : MonoBehaviour { }

public class BikeCamera : MonoBehaviour { }
