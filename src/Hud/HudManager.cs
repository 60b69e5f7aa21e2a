/*
 * Shows the HUD image of the selected weapon, plus its second weapon beside it when there is one,
 * and rewrites the ammo text every frame. Weapons push their images by calling
 * SwitchWeaponHudImage when they are selected. UpdateWeaponInfo polls the WeaponController's
 * current weapon each frame, so the text follows shots and reloads without any notification.
 */
using GARSALIX.TerrifyingTrip2.InventorySystem;
using GARSALIX.TerrifyingTrip2.WeaponSystem;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace GARSALIX.TerrifyingTrip2.Hud
{
    public class HudManager : MonoBehaviour
    {
        private const int DISTANCE_BETWEEN_WEAPON_IMAGES = 2;

        [SerializeField] private RawImage _selectedWeapon = null;
        [SerializeField] private RawImage _secondWeapon = null;
        [SerializeField] private RectTransform _selectedWeaponRectTransform = null;
        [SerializeField] private RectTransform _secondWeaponRectTransform = null;
        [SerializeField] private Canvas _canvas = null;
        [SerializeField] private WeaponController _weaponController = null;
        [SerializeField] private TMP_Text _ammoText = null;

        private void Update()
        {
            UpdateWeaponInfo();
        }

        /// <summary>
        /// Called from Weapon.Select; a null second texture hides the second image instead of
        /// placing it.
        /// </summary>
        public void SwitchWeaponHudImage(Texture selectedWeapon, Texture secondWeapon = null)
        {
            _selectedWeapon.texture = selectedWeapon;
            _selectedWeapon.SetNativeSize();

            if (secondWeapon)
            {
                _secondWeapon.gameObject.SetActive(true);

                // The second image starts right after the first one's width plus a gap scaled by
                // the canvas scale factor; for example, a gap of 2 at scale 1.5 becomes 3.
                float x = _selectedWeaponRectTransform.position.x
                    + _selectedWeaponRectTransform.rect.width
                    + DISTANCE_BETWEEN_WEAPON_IMAGES * _canvas.scaleFactor;

                _secondWeaponRectTransform.rect.Set(
                    x,
                    _secondWeaponRectTransform.rect.y,
                    1,
                    1
                );

                _secondWeaponRectTransform.position = new Vector3(
                    x,
                    _secondWeaponRectTransform.position.y,
                    _secondWeaponRectTransform.position.z
                );

                _secondWeapon.texture = secondWeapon;
                _secondWeapon.SetNativeSize();
            }
            else
            {
                _secondWeapon.gameObject.SetActive(false);
            }
        }

        private void UpdateWeaponInfo()
        {
            Weapon currentWeapon = _weaponController.CurrentWeapon;
            Weapon secondWeapon = currentWeapon?.SecondWeapon;

            // With no second weapon the suffix is empty, so the text reads like "12 / 48"; with
            // one it reads "12 / 48 6 / 20". With no weapon held, both values are empty and the
            // text is " / ".
            string secondWeaponAmmo = secondWeapon ? $" {secondWeapon.CurrentAmmo} / {secondWeapon.TotalAmmo}" : "";

            _ammoText.text = $"{currentWeapon?.CurrentAmmo} / {currentWeapon?.TotalAmmo}{secondWeaponAmmo}";
        }
    }
}
