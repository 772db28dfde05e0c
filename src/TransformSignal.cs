/*
 * The two private methods tell the transformation controller to switch to the eagle (true) or back
 * to the bike (false), and log which.
 */
using System.Linq;
using UnityEngine;

public class TransformSignal : GameElements
{
    private void SetSignalFromEagleToBike()
    {
        game.controller.tranformation.BikeToEagle(false);
        Debug.Log("Signal from Eagle to Bike");
    }

    private void SetSignalFromBikeToEagle()
    {

        game.controller.tranformation.BikeToEagle(true);
        Debug.Log("Signal from Bike to Eagle");
    }
}
