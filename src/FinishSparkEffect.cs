using UnityEngine;

/// <summary>
/// Removes the spark effect half a second after it is enabled.
/// </summary>
public class FinishSparkEffect : MonoBehaviour
{
    private void OnEnable()
    {
        Invoke("EndBlast", 0.5f);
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
