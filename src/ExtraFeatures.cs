using UnityEngine;

/// <summary>
/// Holds only a CameraAngle reference set in the inspector.
/// </summary>
public class ExtraFeatures : MonoBehaviour
{
    public GameObject CameraAngle;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    
    void Update()
    {
        
    }
}
