using UnityEngine;

/// <summary>
/// Removes the blast effect 4 seconds after it is enabled.
/// </summary>
public class FinishMissileBlast : MonoBehaviour
{
    private void OnEnable()
    {
        Invoke("EndBlast", 4f);
    }

    void EndBlast()
    {
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
