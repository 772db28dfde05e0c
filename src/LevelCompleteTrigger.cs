/*
 * On player entry advances to the next destination, then disables itself to fire once.
 */
using UnityEngine;

public class LevelCompleteTrigger: GameElements
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            game.controller.level.ActivateNextDestinationPoint();
            gameObject.SetActive(false);
        }
    }

}
