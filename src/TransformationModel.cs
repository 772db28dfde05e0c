/*
 * Shared transformation state. The missile and health scripts read isBiketoEagle to know whether
 * the eagle form is active. Transforms, controls, effects, launchers and a camera are kept for
 * both forms.
 */
using UnityEngine;

public class TransformationModel : GameElements
{
    public Animator transformationAnimator;

    public bool isBiketoEagle;
    public Transform EagleTransform;
    public Transform BikeTransform;
    public GameObject EagleControls;
    public GameObject BikeControls;

    public GameObject EagleEffect;
    public GameObject BikeEffect;

    public HWRWeaponSystem.WeaponLauncher BikeLauncher;
    public HWRWeaponSystem.WeaponLauncher BatLauncher;
    public GameObject TransformationCamera;
    public bool isStartWithBike;
}
