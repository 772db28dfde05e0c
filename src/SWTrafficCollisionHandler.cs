/*
 * A trigger on a child of a traffic vehicle pauses the parent's splineMove when a Player, traffic
 * or Enemy collider enters, and resumes it when one leaves.
 */
using UnityEngine;

public class SWTrafficCollisionHandler : MonoBehaviour
{
    
    void OnTriggerEnter(Collider col)
    {
        if ((col.tag == "Player") || (col.tag == "traffic") || (col.tag == "Enemy"))
        {
            if(transform.parent.GetComponent<SWS.splineMove>())
            {
                transform.parent.GetComponent<SWS.splineMove>().Pause(0f);
            }
        }
    }

    /// <summary>
    /// One qualifying exit resumes movement even if another such collider is still inside.
    /// </summary>
    void OnTriggerExit(Collider col)
    {
        if ((col.tag == "Player") || (col.tag == "traffic") || (col.tag == "Enemy"))
        {
            if (transform.parent.GetComponent<SWS.splineMove>())
            {
                transform.parent.GetComponent<SWS.splineMove>().Resume();
            }
        }
    }
}
