/*
 * FireMissile picks a target and launches one missile. If the level's current enemy target exists
 * and has EnemyShooting, its MissileTargetArea becomes the target. With no enemy target,
 * MissileNoTarget is moved onto MissileRange and used instead. The missile spawns at
 * startPosition, and its DestroyMissile receives the target, ForceAmount and a first waypoint
 * placed at EagleFirstTarget or BikeFirstTarget, depending on isBiketoEagle.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissileFireScript : GameElements
{
    public bool gunStartFiring;
    public Transform startPosition, MissileRange, target, EagleFirstTarget, BikeFirstTarget;
    public Transform EmptyWorldSpaceObject, MissileNoTarget;
    public float ForceAmount;
    public GameObject MissilePrefab;
    private bool isEagle, isAllow;
    void Start()
    {
        target = MissileRange;
        isAllow = true;
    }
    public void FireMissile()
    {
        // If an enemy target exists but lacks EnemyShooting, target keeps its previous value: the
        // last shot's target, or MissileRange from Start.
        if (game.model.level.CurrentLevelInfo.CurrentEnemyTarget != null)
        {
            if (game.model.level.CurrentLevelInfo.CurrentEnemyTarget.GetComponent<EnemyShooting>())
            {

                target = game.model.level.CurrentLevelInfo.CurrentEnemyTarget.GetComponent<EnemyShooting>().MissileTargetArea;

            }

        }
        else
        {
            // Copying MissileRange's pose fixes the aim point at firing time, so the missile does
            // not follow the range marker afterwards.
            MissileNoTarget.position = MissileRange.position;
            MissileNoTarget.rotation = MissileRange.rotation;
            target = MissileNoTarget;

        }
        if (game.model.transformation.isBiketoEagle)
        {
            GameObject Missile = Instantiate(MissilePrefab, startPosition.position, startPosition.rotation);
            // EmptyWorldSpaceObject is one shared transform, so each launch also moves the first
            // waypoint held by any missile still in flight.
            EmptyWorldSpaceObject.position = EagleFirstTarget.position;
            EmptyWorldSpaceObject.rotation = EagleFirstTarget.rotation;
            Missile.GetComponent<DestroyMissile>().targetFirst = EmptyWorldSpaceObject;
            Missile.GetComponent<DestroyMissile>().target = target;
            Missile.GetComponent<DestroyMissile>().forceAmount = ForceAmount;
        }
        else
        {
            GameObject Missile = Instantiate(MissilePrefab, startPosition.position, startPosition.rotation);
            Missile.GetComponent<DestroyMissile>().target = target;
            Missile.GetComponent<DestroyMissile>().forceAmount = ForceAmount;
            EmptyWorldSpaceObject.position = BikeFirstTarget.position;
            EmptyWorldSpaceObject.rotation = BikeFirstTarget.rotation;
            Missile.GetComponent<DestroyMissile>().targetFirst = EmptyWorldSpaceObject;
        }

    }

    void AllowAgain()
    {
        isAllow = true;
    }
}
