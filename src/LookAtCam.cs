using UnityEngine;

/// <summary>
/// Turns this object toward the main camera every frame, as a billboard.
/// </summary>
public class LookAtCam : MonoBehaviour
{
    Transform target;
    // Start is called before the first frame update
    void Start()
    {
        target = Camera.main.transform;
    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(target);
    }
}
