using UnityEngine;

/// <summary>
/// Placeholder for the transformation clip: one second after the animator object is enabled it
/// sends the clip's closing animation event, bike to eagle when the BikeToEagle bool is set.
/// </summary>
public class TransformationClip : MonoBehaviour
{
    void OnEnable()
    {
        Invoke("ClipEnd", 1f);
    }

    void ClipEnd()
    {
        gameObject.SendMessage(GetComponent<Animator>().GetBool("BikeToEagle") ? "SetSignalFromBikeToEagle" : "SetSignalFromEagleToBike");
    }
}
