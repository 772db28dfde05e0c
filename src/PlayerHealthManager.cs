/*
 * Tracks player damage on the shared health slider. Start sets its maximum to the level's
 * PlayersHealth and empties it, and each ReducePlayersHealth call adds one. When the slider first
 * reaches the maximum, BlastEffect shows the eagle or bike explosion and GameOver is called.
 */
using UnityEngine;

public class PlayerHealthManager : GameElements
{
    // Start is called before the first frame update
    void Start()
    {
        game.model.general.HeathSlider.maxValue = game.model.level.CurrentLevelInfo.PlayersHealth;
        game.model.general.HeathSlider.value = 0;

    }
    void BlastEffect()
    {
        if (game.model.transformation.isBiketoEagle)
        {
            game.model.transformation.EagleEffect.SetActive(true);
            // Stopping the eagle's animator and drone controller and turning on gravity lets it
            // fall.
            game.model.general.player_vehicles[1].GetComponent<Animator>().enabled = false;
            game.model.general.player_vehicles[1].GetComponent<PA_DroneController>().enabled = false;
            game.model.general.player_vehicles[1].GetComponent<Rigidbody>().useGravity = true;
        }
        else
        {
            game.model.transformation.BikeEffect.SetActive(true);
        }

    }
    public void ReducePlayersHealth()
    {
        game.model.general.HeathSlider.value += 1;
        // The slider clamps at its maximum, so equality stays true on later calls; the isGameOver
        // check keeps the game over from repeating.
        if (game.model.general.HeathSlider.value == game.model.general.HeathSlider.maxValue && !game.model.general.isGameOver)
        {
            BlastEffect();
            game.controller.general.GameOver();
            game.model.general.isGameOver = true;

        }
    }



}
