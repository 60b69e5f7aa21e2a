/*
 * Holds the player's weapons in a slot array (eight slots by default) and passes input to the
 * selected one. PlayerInput calls the shooting, reloading and selection methods, while
 * CollectorController hands in pickups. A weapon goes into the slot given by its SlotIndex; if
 * that slot holds a two-handed weapon, the new weapon becomes that weapon's SecondWeapon in the
 * left hand. Changing the selection unselects the old weapon, then changes _weaponIndex, then
 * selects the new one.
 */
using UnityEngine;
using GARSALIX.TerrifyingTrip2.InventorySystem;

namespace GARSALIX.TerrifyingTrip2.WeaponSystem
{
    [DisallowMultipleComponent]
    public class WeaponController : MonoBehaviour
    {
        [SerializeField] private Weapon[] _weapons = new Weapon[8];
        [SerializeField] private int _weaponIndex = default;
        [SerializeField] private Transform _leftHandTransform = null;
        [SerializeField] private Transform _rightHandTransform = null;
        [SerializeField] private AudioSource _audioSourceComponent = null;

        /// <summary>
        /// An empty slot yields null, which the forwarding methods below skip.
        /// </summary>
        public Weapon CurrentWeapon => _weapons[_weaponIndex];
        public Weapon SecondWeapon => _weapons[_weaponIndex]?.SecondWeapon;


        public void SwitchWeapon(int changer)
        {
            // A step of zero, or empty hands before any weapon is collected, leaves the selection
            // as it is.
            if (changer == 0 || !_weapons[_weaponIndex])
            {
                return;
            }

            _weapons[_weaponIndex].Unselect();

            // With a step of ±1, moves through the slots, wrapping at either end, until it finds
            // an occupied one; with 8 slots, a step of -1 from slot 0 goes to slot 7. The current
            // slot is occupied, so at worst the loop ends back on it.
            do
            {
                _weaponIndex += changer;

                if (_weaponIndex < 0)
                {
                    _weaponIndex = _weapons.Length - 1;
                }
                else if (_weaponIndex > _weapons.Length - 1)
                {
                    _weaponIndex = 0;
                }
            }
            while (!_weapons[_weaponIndex]);

            _weapons[_weaponIndex].Select();
            _audioSourceComponent.Play();
        }

        public void StartShooting()
        {
            _weapons[_weaponIndex]?.StartShooting();
        }

        public void FinishShooting()
        {
            _weapons[_weaponIndex]?.FinishShooting(true);
        }

        public void Shooting()
        {
            _weapons[_weaponIndex]?.Shooting();
        }

        public void StartReloading()
        {
            _weapons[_weaponIndex]?.StartReloading();
        }

        public void CollectWeapon(Weapon weapon)
        {
            Weapon handWeapon = _weapons[_weaponIndex];
            Weapon otherHandWeapon = _weapons[weapon.SlotIndex];

            // A slot holding a one-handed weapon refuses the new weapon, which stays on the
            // ground.
            if (otherHandWeapon && !otherHandWeapon.IsTwoHanded)
            {
                return;
            }

            handWeapon?.Unselect();
            _weaponIndex = weapon.SlotIndex;

            // A two-handed weapon in the slot keeps its place and takes the new weapon as its
            // SecondWeapon, parented to the left hand; an empty slot takes the new weapon in the
            // right hand.
            if (otherHandWeapon)
            {
                otherHandWeapon.SecondWeapon = weapon;
                otherHandWeapon.Select();

                weapon.transform.position = _leftHandTransform.position;
                weapon.transform.parent = _leftHandTransform;
            }
            else
            {
                _weapons[_weaponIndex] = weapon;

                weapon.transform.position = _rightHandTransform.position;
                weapon.transform.parent = _rightHandTransform;
                weapon.Select();
            }

            weapon.SetToHand();
        }

        /// <summary>
        /// The rounds go to the first weapon in hand, each slot's second weapon right after it,
        /// that takes them; a pickup that no weapon takes stays on the ground.
        /// </summary>
        public void CollectAmmo(AmmoBase ammo)
        {
            foreach (Weapon weapon in _weapons)
            {
                if (weapon && (weapon.CollectAmmo(ammo) || weapon.SecondWeapon && weapon.SecondWeapon.CollectAmmo(ammo)))
                {
                    ammo.IsHanded = true;
                    Destroy(ammo.gameObject);

                    return;
                }
            }
        }

        public void ChooseWeapon(int weaponIndex)
        {
            // Choosing an empty slot keeps the current selection.
            if (_weapons[weaponIndex])
            {
                _weapons[_weaponIndex].Unselect();
                _weaponIndex = weaponIndex;
                _weapons[weaponIndex].Select();
            }
        }
    }
}
