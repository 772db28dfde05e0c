/*
 * Moves its object each frame from the Horizontal and Vertical input axes, turning up to 100
 * degrees and travelling up to 5 units per second.
 */
using UnityEngine;

public class PlayerController : GameElements
{
    // Update is called once per frame
    void Update()
    {
        float horizontalInput = Input.GetAxis("Horizontal") * Time.deltaTime*100;
        float verticalInput = Input.GetAxis("Vertical") * Time.deltaTime*5;

        transform.Rotate(0, horizontalInput, 0);
        transform.Translate(0, 0, verticalInput);
    }
}
