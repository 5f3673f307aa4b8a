/*
 * Keeps one weapon object parented under this object. Setting Equipped destroys any current weapon
 * object, looks the type up in Weapons and spawns that option's prefab as a child. Awake equips
 * DefaultWeapon, and OnDestroy removes the spawned object.
 */
using System.Linq;
using UnityEngine;

namespace Assets.Scripts
{
    public class WeaponController : MonoBehaviour
    {
        public WeaponType DefaultWeapon;
        public WeaponSelectionOption[] Weapons;

        public GameObject WeaponObject;

        private WeaponType equipped;
        public WeaponType Equipped
        {
            get { return equipped; }
            set
            {
                // SingleOrDefault throws if two options share a type. A type with no option
                // destroys the old object, spawns nothing and is still recorded as equipped.
                var weaponOption = FindWeapon(value);
                if (WeaponObject != null)
                    Destroy(WeaponObject);
                if (weaponOption != null)
                {
                    WeaponObject = Instantiate(weaponOption.Prefab);
                    // Passing false keeps the prefab's local position, rotation and scale relative
                    // to this object instead of its world placement.
                    WeaponObject.transform.SetParent(gameObject.transform, false);
                }
                equipped = value;
            }
        }

        private void Awake()
        {
            // Runs on Awake, before any Start, so a weapon chosen in another script's Start replaces it.
            Equipped = DefaultWeapon;
        }

        private void OnDestroy()
        {
            if (WeaponObject != null)
                Destroy(WeaponObject);
        }

        private WeaponSelectionOption FindWeapon(WeaponType type)
        {
            return Weapons.SingleOrDefault(x => x.Weapon == type);
        }
    }
}
