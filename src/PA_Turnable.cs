using UnityEngine;

public class PA_Turnable : MonoBehaviour
{
    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            Transform myTransform = transform; //cache the transform for faster performance
            Quaternion originalRotation = transform.rotation; //save the rotation before we apply transforms
            // Mouse X is negated and scaled by 5, so dragging right gives a negative turn about Y;
            // X and Z stay.
            Quaternion rotation = Quaternion.Euler(originalRotation.eulerAngles + new Vector3(0, 5f * (-Input.GetAxis("Mouse X")), 0)); //store the new transform in a temp variable
            transform.rotation = rotation; //apply the transform to our gameObject
            myTransform.rotation = rotation; //reset the transform to the temp variable
        }
    }
}
