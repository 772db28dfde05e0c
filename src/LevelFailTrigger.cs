/*
 * On player entry ends the game, then disables itself to fire once.
 */
using UnityEngine;

public class LevelFailTrigger: GameElements
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag =="Player")
        {
            game.controller.general.GameOver();
            gameObject.SetActive(false);
        }
    }
}
