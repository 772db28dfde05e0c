/*
 * Drives the player's gun: a fire button toggles continuous shooting, Update spawns projectiles at
 * a fixed cadence, and FireMissile launches a single missile. Targets come from the level's
 * CurrentEnemyTarget, which EnemyTrigger maintains, falling back to the GunRange point when no
 * enemy is targeted. Eagle mode, read from the transformation model, fires bullets that are given
 * a target, while bike mode fires plain bullets. Every frame a line cast from the muzzle to the
 * current target switches between the green and red target locators.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunFireScript : GameElements
{
    public bool gunStartFiring;
    public Transform TargetLocatorRed;
    public Transform TargetLocatorGreen;
    public Transform startPosition;
    public Transform GunRange;
    public Transform target;
    public Transform EagleFirstTarget;
    public Transform BikeFirstTarget;
    public float ForceAmount;

    public GameObject shotEffect;
    /// <summary>
    /// Filled by the line cast in Update each frame.
    /// </summary>
    RaycastHit hit;

    public GameObject prefabBullet;
    public GameObject Missile;
    public GameObject EagleBullet;
    bool isEagle;
    /// <summary>
    /// Cleared when a projectile spawns and set again by AllowAgain after a delay, so Update spawns
    /// at most one projectile per interval.
    /// </summary>
    bool isAllow;
    // Start is called before the first frame update
    void Start()
    {
        TargetLocatorRed = game.model.general.RedLocatorBike.transform;
        TargetLocatorGreen = game.model.general.GreenLocatorBike.transform;

        target = GunRange;
        isAllow = true;
    }
    /// <summary>
    /// The target is chosen at call time, so a missile aims at whatever enemy is current when
    /// fired; both modes differ only in the first waypoint given to the missile.
    /// </summary>
    public void FireMissile()
    {
        if (game.model.level.CurrentLevelInfo.CurrentEnemyTarget != null)
        {
            target = game.model.level.CurrentLevelInfo.CurrentEnemyTarget;
        }
        else
        {
            target = GunRange;
        }

        if (game.model.transformation.isBiketoEagle)
        {
            GameObject missile_temp =  Instantiate(Missile, startPosition.position, startPosition.rotation);
            missile_temp.GetComponent<DestroyMissile>().targetFirst = EagleFirstTarget;
            missile_temp.GetComponent<DestroyMissile>().target = target;
            missile_temp.GetComponent<DestroyMissile>().forceAmount = ForceAmount;


        }
        else
        {
            GameObject missile_temp = Instantiate(Missile, startPosition.position, startPosition.rotation);
            missile_temp.GetComponent<DestroyMissile>().target = target;
            missile_temp.GetComponent<DestroyMissile>().forceAmount = ForceAmount;
            missile_temp.GetComponent<DestroyMissile>().targetFirst = BikeFirstTarget;
            
        }
    }
    /// <summary>
    /// The target is fixed at press time: in eagle mode it is the current enemy or GunRange, in
    /// bike mode always GunRange, and it stays until the next press or missile.
    /// </summary>
    public void fireButton_State(bool pressed)
    {
        if(pressed)
        {
            gunStartFiring = true;
            if(game.model.transformation.isBiketoEagle)
            {
                if (game.model.level.CurrentLevelInfo.CurrentEnemyTarget != null)
                {
                    target = game.model.level.CurrentLevelInfo.CurrentEnemyTarget;
                }
                else
                {
                    target = GunRange;
                }
                isEagle = true;
            }
            else
            {
                target = GunRange;
                isEagle = false;
            }
        }
        else
        {
            gunStartFiring = false;
            shotEffect.SetActive(false);
        }
    }

    void AllowAgain()
    {
        isAllow = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(gunStartFiring)
        {
            if(isEagle)
            {
                if(isAllow)
                {
                    GameObject bullet_temp = Instantiate(EagleBullet, startPosition.position, Quaternion.identity); // Instantiate bullets.....
                    bullet_temp.GetComponent<DestroyEagleBullets>().target = target;
                    bullet_temp.GetComponent<DestroyEagleBullets>().forceAmount = ForceAmount;
                    bullet_temp.GetComponent<DestroyEagleBullets>().targetFirst = EagleFirstTarget;
                    isAllow = false;
                    // Eagle bullets spawn at most once per second, bike bullets every half second;
                    // releasing the button does not cancel a pending AllowAgain.
                    Invoke("AllowAgain", 1f);
                    shotEffect.SetActive(true);
                }
                else
                {
                    shotEffect.SetActive(false);
                }
            }
            else
            {
                if (isAllow)
                {
                    Instantiate(prefabBullet, startPosition.position, Quaternion.identity); // Instantiate bullets.....
                    isAllow = false;
                    Invoke("AllowAgain", 0.5f);
                    shotEffect.SetActive(true);
                }
                else
                {
                    shotEffect.SetActive(false);
                }
            }
           
          
        }


        // Only the first object hit counts: an Enemy-tagged hit shows the green locator and hides
        // the red one, any other hit does the reverse, and a clear line leaves both as they were.
        if(Physics.Linecast(startPosition.position, target.transform.position, out hit))
        {
            if(hit.collider.tag == "Enemy")
            {
                if(TargetLocatorRed.gameObject.activeSelf)
                {
                    TargetLocatorRed.gameObject.SetActive(false);
                }
                if (!TargetLocatorGreen.gameObject.activeSelf)
                {
                    TargetLocatorGreen.gameObject.SetActive(true);
                }
            }
            else
            {
                if (!TargetLocatorRed.gameObject.activeSelf)
                {
                    TargetLocatorRed.gameObject.SetActive(true);
                }
                if (TargetLocatorGreen.gameObject.activeSelf)
                {
                    TargetLocatorGreen.gameObject.SetActive(false);
                }
            }
        }
        // Gun Range.....
        Debug.DrawLine(startPosition.position, GunRange.position, Color.red);
    }

}
