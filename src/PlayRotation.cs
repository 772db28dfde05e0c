using UnityEngine;

/// <summary>
/// Three rings spin in degrees per second. The middle ring turns the opposite way.
/// </summary>
public class PlayRotation : MonoBehaviour
{

    public Transform outer, middle, inner;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        outer.Rotate(0, 0, 50f * Time.deltaTime);
        middle.Rotate(0, 0, -90f * Time.deltaTime);
        inner.Rotate(0, 0, 90f * Time.deltaTime);

    }
}
