// Stand-in for the weapon asset's launcher: only the automatic shooting flag that the game ends.
using UnityEngine;

namespace HWRWeaponSystem
{
    public class WeaponLauncher : MonoBehaviour
    {
        public bool AutoShoot;
        public void AutoShootEnd() { AutoShoot = false; }
    }
}
