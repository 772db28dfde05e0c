/*
 * Drives a minigun. Each LateUpdate it line-casts from startPosition to its own first child. While
 * gunStartFiring is set, it raises the static GunBulletsFired event for Enemy hits, spawns impact
 * particles on Enemy and "Envirenment" hits, spins the barrel and starts a self-repeating
 * shell-ejection coroutine. fireButton_State sets the flag that gates all of this. AutoAimPressed
 * separately turns robotObject toward the nearest layer-13 collider within radius, unless a
 * raycast finds the sight blocked. Damage itself is left to the event's subscribers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class MiniGunScript : MonoBehaviour
{
    RaycastHit hit;
    public GameObject miniGun_FrontSideRotator;
    public GameObject emptyShellSpawn_location;
    public GameObject emptyshells; public GameObject bulletTracer;
    public GameObject emptyShellSpawn_locationForGun2;
    public GameObject fireParticle;
    public float customFire_delay;
    public float barrelRotationSpeed;
    public bool firing;
    public bool stopping;

    ParticleSystem pst;
    public bool gunStartFiring;
    private bool once;

    public Transform startPosition;
    public GameObject greenCrossHair;
    public GameObject redCrossHair;
    public delegate void BulletsFired(GameObject enemy);
    /// <summary>
    /// Static, so every subscriber hears hits from every MiniGunScript instance, once per frame per
    /// Enemy hit while firing.
    /// </summary>
    public static event BulletsFired GunBulletsFired;
    public bool gunOne;
    Color temp;
    bool isTargetLocked = false;
    bool onceAgain = false;
    Transform newTarget;

    public Transform ParentTransform;
    /// <summary>
    /// Only bit 13 is set, so the OverlapSphere in AutoAimPressed finds colliders on layer 13
    /// alone.
    /// </summary>
    private int layerMask = 1 << 13;
    public float radius;
    public float DetectorLength = 20000.0f;
    RaycastHit[] hits;
    public Transform robotObject;
    public int yOffsetForRaycast;
    public LayerMask searchLayer;
    public float healthOfEnemy;
    Vector3 dummy = Vector3.zero;
    private void Start()
    {
        pst = bulletTracer.GetComponent<ParticleSystem>();
    }

    IEnumerator scanTarget()
    {
        yield return new WaitForSeconds(0.5f);
        onceAgain = false;
        isTargetLocked = true;
    }
    private void LateUpdate()
    {
        // The cast ends at this transform's first child, so child order matters. The cast runs
        // every frame, but damage and particles need gunStartFiring.
        if (Physics.Linecast(startPosition.position, transform.GetChild(0).position, out hit))
        {
            Debug.Log(hit.collider.name);
            if (hit.transform.CompareTag("Enemy"))
            {
                if (gunStartFiring)
                {
                    ApplyDamage(hit.transform.gameObject);
                    spawnParticle(hit.transform, hit.point);
                    if (healthOfEnemy > 0)
                    {
                        newTarget = hit.transform.GetChild(0);
                    }
                }

            }
            else if (gunStartFiring && (hit.transform.tag.Equals("Envirenment")))
            {
                spawnParticle(hit.transform, hit.point);
            }
        }

        Debug.DrawLine(startPosition.position, transform.GetChild(0).position, Color.red);


        if (gunStartFiring)
        {
            fireBarrel_Rotation();

            firing = true;
            stopping = false;

            // once makes the shell coroutine start only on the first firing frame, and releasing
            // the trigger resets it. Stopping it by name first prevents two rescheduling chains
            // from running together.
            if (!once)
            {
                once = true;
                StopCoroutine("spawnEmptyBullets");
                StartCoroutine("spawnEmptyBullets");
            }

        }
        else if (!gunStartFiring)
        {
            newTarget = null;
            once = false;
            firing = false;
            stopping = true;
            // While the trigger is released, this hides the renderer on the rotator's first child
            // every frame.
            miniGun_FrontSideRotator.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
        }



    }

    /// <summary>
    /// Waits 0.1 s, then, if still firing, drops one shell at gun one's or gun two's ejection point
    /// and restarts itself, giving about ten shells a second until firing turns false.
    /// </summary>
    IEnumerator spawnEmptyBullets()
    {
        yield return new WaitForSeconds(0.1f);
        if (firing)
        {
            if (gunOne)
            {
                Instantiate(emptyshells, emptyShellSpawn_location.transform.position, emptyShellSpawn_location.transform.rotation);
            }
            else if (!gunOne)
            {
                Instantiate(emptyshells, emptyShellSpawn_locationForGun2.transform.position, emptyShellSpawn_locationForGun2.transform.rotation);
            }

            StartCoroutine("spawnEmptyBullets");
        }

    }

    /// <summary>
    /// Typically wired to a button's press and release. LateUpdate picks up the new state on its
    /// next run.
    /// </summary>
    public void fireButton_State(bool pressed)
    {
        if (pressed)
        {
            gunStartFiring = true;
        }
        else
        {
            gunStartFiring = false;
        }
    }

    void ApplyDamage(GameObject enemyObject)
    {
        // Invoking the event with no subscribers would throw a NullReferenceException, hence the
        // null check.
        if (gunStartFiring && GunBulletsFired != null)
        {
            GunBulletsFired(enemyObject);
        }
    }

    void fireBarrel_Rotation()
    {
        // Spins about local z at barrelRotationSpeed degrees per second; multiplying by deltaTime
        // keeps the speed independent of frame rate.
        miniGun_FrontSideRotator.transform.Rotate(0, 0, Time.deltaTime * barrelRotationSpeed);
    }

    /// <summary>
    /// The effect takes the hit object's rotation, not the surface normal, and is destroyed after 1
    /// s.
    /// </summary>
    void spawnParticle(Transform obj, Vector3 pos)
    {
        GameObject spawnParticleObject = Instantiate(fireParticle, pos, obj.rotation);
        Destroy(spawnParticleObject, 1);
    }

    public void AutoAimPressed()
    {

        Collider[] enemies = Physics.OverlapSphere(robotObject.position, radius, layerMask);

        // if sphere detects any enemy then proceed
        if (enemies.Length > 0)
        {
            int closestIndex = 0;

            // Starting at radius squared means only enemies whose centres lie strictly inside the
            // radius can win; if none does, index 0 stays chosen. Example: with radius 10 the
            // bound is 100, and an enemy at 6 (36) beats one at 8 (64).
            float prevDistance = radius * radius; // use sqr for better comparison performance

            for (int i = 0; i < enemies.Length; i++)
            {
                float distance = (enemies[i].transform.position - robotObject.position).sqrMagnitude;

                if (distance < prevDistance)
                {
                    prevDistance = distance;
                    closestIndex = i;
                }
            }


            Vector3 dir = (enemies[closestIndex].transform.position - transform.position);
            // The ray starts yOffsetForRaycast above the gun, is limited to radius and to
            // searchLayer, and is sorted by distance so hits[0] is the nearest hit.
            hits = Physics.RaycastAll(new Vector3(transform.position.x, transform.position.y + yOffsetForRaycast, transform.position.z), dir, radius, searchLayer).OrderBy(h => h.distance).ToArray();

            dummy = dir;
            // Sight counts as blocked only when the nearest hit is on layer 0 and is not tagged
            // Player. In every other case the robot turns toward the enemy.
            if (hits.Length >= 1 && hits[0].collider.gameObject.layer == 0 && !hits[0].collider.gameObject.CompareTag("Player"))
            {
                Debug.Log("Sight is blocked");
            }
            else
            {
                // LookAt turns robotObject fully toward the enemy's position, pitch included.
                robotObject.LookAt(enemies[closestIndex].transform.position);
            }
        }
        else
        {
            Debug.Log("Enemy not in range");
        }

        enemies = null;
    }
}
