/*
 * Handles pickups on contact and the win countdown. Touching any IPickupable that is not already
 * held lets the item decide whether it is collected as a weapon or as ammo, and both paths end in
 * the WeaponController. Each frame an arrow points from the player toward the nearest weapon still
 * on the ground. Once none remain, the arrow hides and a countdown in one-second steps starts,
 * which loads the next scene in build order when it reaches zero.
 */
using GARSALIX.TerrifyingTrip2.Game;
using GARSALIX.TerrifyingTrip2.WeaponSystem;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace GARSALIX.TerrifyingTrip2.InventorySystem
{
    [DisallowMultipleComponent]
    public class CollectorController : MonoBehaviour
    {
        [SerializeField] private WeaponController _weaponController = default;
        [SerializeField] private RawImage _arrowImage = default;
        [SerializeField] private TextMeshProUGUI _timeToWinText = default;
        [SerializeField] private int _timeToWin = default;

        private bool _isCountingDown = false;

        private void OnCollisionEnter2D(Collision2D collision)
        {
            // The property pattern casts to IPickupable and also skips items already in hand, so
            // carried weapons are never picked up again.
            if (collision.gameObject.GetComponent<IPickupable>() is { IsHanded: false } pickupable)
            {
                pickupable.PickUp(this);
            }
        }

        public void CollectWeapon(Weapon weapon)
        {
            _weaponController.CollectWeapon(weapon);
        }

        public void CollectAmmo(AmmoBase ammo)
        {
            _weaponController.CollectAmmo(ammo);
        }

        void Update()
        {
            Weapon[] weapons = FindObjectsOfType<Weapon>().Where(a => !a.IsHanded).ToArray();

            if (weapons.Length != 0)
            {
                Transform closestWeaponTransform = GetClosestWeapon(weapons);
                Quaternion rotation = GetRotationBetweenVectors(GameManager.instance.PlayerTransform.position, closestWeaponTransform.position);
                _arrowImage.transform.rotation = rotation;
            }
            else
            {
                _arrowImage.enabled = false;

                // The flag ensures only one countdown chain is ever started; nothing in this class
                // resets it.
                if (!_isCountingDown)
                {
                    _isCountingDown = true;
                    StartCoroutine(DecreaseTime());
                }
            }
        }

        private Transform GetClosestWeapon(Weapon[] weapons)
        {
            Transform closestWeaponTransform = null;
            float minDistance = Mathf.Infinity;
            // Distances are measured from this object, while the arrow's angle is taken from the
            // player transform held by GameManager.
            Vector3 playerPosition = gameObject.transform.position;

            foreach (Weapon weapon in weapons)
            {
                var distance = Vector3.Distance(weapon.transform.position, playerPosition);

                if (distance < minDistance)
                {
                    closestWeaponTransform = weapon.transform;
                    minDistance = distance;
                }
            }

            return closestWeaponTransform;
        }

        private Quaternion GetRotationBetweenVectors(Vector3 fromPosition, Vector3 toPosition)
        {
            Vector3 direction = toPosition - fromPosition;
            return Quaternion.AngleAxis(Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg, Vector3.forward);
        }

        System.Collections.IEnumerator DecreaseTime()
        {
            yield return new WaitForSeconds(1);
            // Each pass waits one second, lowers the counter, shows it and starts the next pass,
            // so _timeToWin counts seconds.
            _timeToWin--;
            _timeToWinText.text = _timeToWin.ToString();
            if (_timeToWin == 0) 
            { 
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1); 
            }
            StartCoroutine(DecreaseTime());
        }
    }
}
