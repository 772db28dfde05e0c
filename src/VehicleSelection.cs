using UnityEngine;

/// <summary>
/// Static, so the chosen vehicle carries over into the GamePlay scene.
/// </summary>
public class VehicleSelection : MonoBehaviour
{
    public static int selectedVehicle;
}
