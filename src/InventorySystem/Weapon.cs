/*
 * A collectible gun that, once in hand, turns toward the cursor and manages its own magazine,
 * reserve, fire rate and reload timing. WeaponController selects it and passes input on to
 * StartShooting, Shooting, FinishShooting and StartReloading. Each shot runs a timed
 * ShootingCoroutine, and _isShooting blocks new shots until ShootingDelay has passed. Reloading is
 * a chain: StartReloadingCoroutine waits StartReloadingDelay, then ReloadingCoroutine moves rounds
 * from the reserve into the magazine, and setting _reloadingCoroutine to null makes either stage
 * stop. Shooting, reloading, unselecting and the HUD image are passed along to a SecondWeapon.
 */
using GARSALIX.TerrifyingTrip2.WeaponSystem;
using GARSALIX.TerrifyingTrip2.Game;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace GARSALIX.TerrifyingTrip2.InventorySystem
{
    [RequireComponent(typeof(SpriteRenderer))]
    [DisallowMultipleComponent]
    public class Weapon : MonoBehaviour, IPickupable
    {
        [field: Header("Parameters")]
        [field: SerializeField] public int CurrentAmmo { get; private set; } = 0;
        [field: SerializeField] public int TotalAmmo { get; private set; } = 0;
        [field: SerializeField] public float ShootingDelay { get; private set; } = 0;
        [field: SerializeField] public float StartReloadingDelay { get; private set; } = 0;
        [field: SerializeField] public float ReloadingDelay { get; private set; } = 0;
        [SerializeField] private float _damage = default;
        [SerializeField] private float _distance = default;
        /// <summary>
        /// Each projectile turns away from the cursor line by an angle picked at random in
        /// [-_spread, _spread] degrees.
        /// </summary>
        [SerializeField] private float _spread = default;
        /// <summary>
        /// Projectiles fired per shot; a shot removes one round however many projectiles it fires.
        /// </summary>
        [SerializeField] private int _projectilesPerShot = default;
        [SerializeField] private int _maxMagazineAmmo = default;
        [SerializeField] private int _maxTotalAmmo = default;
        [SerializeField] private AmmoBase _ammoPrefab = default;
        [SerializeField] private float _projectileSpeed = default;
        /// <summary>
        /// When set, reloads never take from TotalAmmo, and the step-wise reload keeps going until
        /// the magazine is full.
        /// </summary>
        [SerializeField] private bool _infinityAmmo = false;
        [field: SerializeField] public bool IsTwoHanded { get; private set; } = false;
        /// <summary>
        /// When positive, each ReloadingCoroutine pass loads at most this many rounds and then
        /// starts another pass; zero or less loads the whole magazine in one pass.
        /// </summary>
        [field: SerializeField] public int AmmoPerReload { get; private set; } = 0;

        [Header("Sounds")]
        [SerializeField] private AudioClip _shootingSound = default;
        [SerializeField] private AudioClip _reloadingSound = default;
        [SerializeField] private AudioClip _cannotShootSound = default;
        [SerializeField] private AudioClip _cannotReloadSound = default;
        [SerializeField] private AudioClip _finishShootingSound = default;
        [SerializeField] private AudioClip _startReloadingSound = default;
        [SerializeField] private AudioClip _finishReloadingSound = default;
        [SerializeField] private AudioClip _pickUpSound = default;

        [field: Header("Other")]
        [field: SerializeField] public int SlotIndex { get; private set; } = default;
        [field: SerializeField] public bool IsHanded { get; set; } = false;
        /// <summary>
        /// Weapon held in the left hand alongside this one; calls to Shooting, StartReloading and
        /// Unselect on this weapon are passed on to it.
        /// </summary>
        [field: SerializeField] public Weapon SecondWeapon { get; set; } = null;

        [Header("Components")]
        [SerializeField] private Transform _muzzleTransform = null;
        [SerializeField] private SpriteRenderer _spriteRendererComponent = null;
        [SerializeField] private BoxCollider2D _boxColliderComponent = null;
        [SerializeField] private AudioSource _shotAudioSourceComponent = null;
        [SerializeField] private AudioSource _reloadAudioSourceComponent = null;
        [SerializeField] private AudioSource _PickUpAudioSourceComponent = null;

        [Header("Images")]
        [SerializeField] private Sprite _inHandImage = null;
        [SerializeField] private Sprite _outHandImage = null;
        [SerializeField] private Texture _hudImage = null;

        /// <summary>
        /// True while a shot's delay is running; Shooting returns early while it is set.
        /// </summary>
        [SerializeField] private bool _isShooting = false;
        /// <summary>
        /// Handle of the current reload stage; null means no reload, and a running stage that finds
        /// it null after its wait stops.
        /// </summary>
        private Coroutine _reloadingCoroutine = null;

        private void Update()
        {
            if (IsHanded)
            {
                // Spread is left at zero, so the gun points straight at the cursor.
                transform.rotation = GetRotationBetweenVectors(transform.position, GameManager.instance.CursorTransform.position);
            }
        }

        public void PickUp(CollectorController collectorController)
        {
            collectorController.CollectWeapon(this);
            _PickUpAudioSourceComponent.PlayOneShot(_pickUpSound);
        }

        public void SetToHand()
        {
            _spriteRendererComponent.sprite = _inHandImage;
            IsHanded = true;
        }

        public void Select()
        {
            // The HUD gets the second weapon's image, or null when there is none, which hides the
            // second image.
            GameManager.instance.HudManager.SwitchWeaponHudImage(_hudImage, SecondWeapon?.GetHudImage());
            gameObject.SetActive(true);

            if (SecondWeapon?.gameObject)
            {
                SecondWeapon.gameObject.SetActive(true);
            }

            // If the button is already held when the weapon is selected, this starts a looping
            // shot sound, because PlayerInput calls StartShooting only on the frame the button is
            // pressed.
            if (Input.GetMouseButton(0))
            {
                StartShooting();
            }
        }

        public void Unselect()
        {
            if (Input.GetMouseButton(0))
            {
                StartShooting();
            }

            // Deactivating stops the shooting and reloading coroutines, so clearing the flag and
            // the reload handle lets both resume straight away after reselection; the second
            // weapon is hidden together with this one.
            _isShooting = false;
            _reloadingCoroutine = null;
            gameObject.SetActive(false);
            SecondWeapon?.Unselect();
        }

        public void StartShooting()
        {
            // Only looping shot sounds start here; one-shot sounds play once per shot inside
            // ShootingCoroutine.
            if (CurrentAmmo > 0 && _shotAudioSourceComponent.loop)
            {
                _shotAudioSourceComponent?.Play();
            }
        }

        public void Shooting()
        {
            SecondWeapon?.Shooting();

            // Pressing fire with rounds in the magazine cancels any reload that is in progress.
            if (CurrentAmmo > 0 && _reloadingCoroutine  is not null)
            {
                StopCoroutine(_reloadingCoroutine);
                _reloadingCoroutine = null;
                _reloadAudioSourceComponent.PlayOneShot(_reloadingSound);
            }

            if (CurrentAmmo > 0 && _reloadingCoroutine is not null)
            {
                StopReloading();
            }

            if (_isShooting)
            {
                return;
            }

            // An empty magazine plays the empty-click sound, but not while another shot sound is
            // playing and not when a second weapon is attached.
            if (CurrentAmmo == 0)
            {
                if (!_shotAudioSourceComponent.isPlaying && !SecondWeapon)
                {
                    _shotAudioSourceComponent.PlayOneShot(_cannotShootSound);
                }
            }
            else
            {
                StartCoroutine(ShootingCoroutine());
            }
        }

        private IEnumerator ShootingCoroutine()
        {
            _isShooting = true;

            CurrentAmmo--;

            // Each projectile aims at the cursor on its own with its own random spread; with
            // spread 5, every pellet lands within 5° either side of the cursor line.
            for (int i = 0; i < _projectilesPerShot; i++)
            {
                Vector3 targetPosition = GameManager.instance.CursorTransform.position;
                Quaternion rotation = GetRotationBetweenVectors(transform.position, targetPosition, _spread);

                Projectile projectile = Instantiate(_ammoPrefab.ProjectilePrefab, _muzzleTransform.position, rotation);

                projectile.Damage = _damage;
                projectile.Distance = _distance;

                // The impulse goes along the projectile's local right axis, which the rotation set
                // above points at the target.
                projectile.RigidbodyComponent.AddForce(projectile.transform.right * _projectileSpeed, ForceMode2D.Impulse);
            }

            if (!_shotAudioSourceComponent.loop && !SecondWeapon)
            {
                _shotAudioSourceComponent.PlayOneShot(_shootingSound);
            }

            // The last round ends the shot at once; false is passed so that the empty-magazine
            // check in FinishShooting does not skip stopping the loop sound.
            if (CurrentAmmo == 0)
            {
                FinishShooting(false);
            }

            // _isShooting stays true during this wait, which sets the fire rate; with a
            // ShootingDelay of 0.1, at most about ten shots fire per second.
            yield return new WaitForSeconds(ShootingDelay);
            
            _isShooting = false;
        }

        public void FinishShooting(bool checkEmptyAmmo = true)
        {
            // Releasing the button with an empty magazine does nothing, because the last shot
            // already ran this when the magazine emptied.
            if (checkEmptyAmmo && CurrentAmmo == 0)
            {
                return;
            }

            if (_shotAudioSourceComponent.loop)
            {
                _shotAudioSourceComponent.Stop();
            }

            if (_finishShootingSound)
            {
                _shotAudioSourceComponent.PlayOneShot(_finishShootingSound);
            }
        }

        /// <summary>
        /// The second weapon is asked to reload first; this weapon does nothing if it is already
        /// reloading or full, or if its reserve is empty.
        /// </summary>
        public void StartReloading()
        {
            SecondWeapon?.StartReloading();

            if (_reloadingCoroutine is not null || CurrentAmmo == _maxMagazineAmmo)
            {
                return;
            }
            else if (TotalAmmo == 0)
            {
                // With an empty reserve there is nothing to reload; only a single weapon plays the
                // sound.
                if (!SecondWeapon)
                {
                    _reloadAudioSourceComponent.PlayOneShot(_cannotReloadSound);
                }

                return;
            }

            _reloadingCoroutine = StartCoroutine(StartReloadingCoroutine());
        }

        private IEnumerator StartReloadingCoroutine()
        {
            if (_startReloadingSound)
            {
                _reloadAudioSourceComponent.PlayOneShot(_startReloadingSound);
            }

            yield return new WaitForSeconds(StartReloadingDelay);

            // Unselect or a shot that cancels the reload sets the handle to null during the wait;
            // the stage then stops here and silences the reload sound.
            if (_reloadingCoroutine is null)
            {
                _reloadAudioSourceComponent.Stop();

                yield break;
            }

            // The handle now points to the loading stage, so cancelling from here on targets that
            // stage.
            _reloadingCoroutine = StartCoroutine(ReloadingCoroutine());
        }

        private IEnumerator ReloadingCoroutine()
        {
            _reloadAudioSourceComponent.PlayOneShot(_reloadingSound);

            yield return new WaitForSeconds(ReloadingDelay);

            if (_reloadingCoroutine is null)
            {
                _reloadAudioSourceComponent.Stop();

                yield break;
            }

            int ammoToStock;

            if (AmmoPerReload > 0)
            {
                // Loads the smallest of reserve, free magazine space and step size; with a reserve
                // of 10, a magazine at 3 of 8 and a step of 2, it loads 2 rounds.
                ammoToStock = Mathf.Min(TotalAmmo, _maxMagazineAmmo - CurrentAmmo, AmmoPerReload);
                CurrentAmmo += ammoToStock;

                // TotalAmmo has not been lowered yet, so ammoToStock < TotalAmmo means some
                // reserve will be left after this step.
                if (CurrentAmmo < _maxMagazineAmmo && (_infinityAmmo || ammoToStock < TotalAmmo))
                {
                    // Adds another step until the magazine is full or the reserve runs out. The
                    // new coroutine is not stored, so _reloadingCoroutine keeps the finished
                    // handle, and StopCoroutine on it does not stop this chain.
                    StartCoroutine(ReloadingCoroutine());
                }
                else
                {
                    FinishReloading();
                }
            }
            else
            {
                // Fills as much as the reserve allows in one pass; with a magazine at 3 of 30 and
                // 20 in reserve, it loads 20 rounds, then clears the reload handle.
                ammoToStock = Mathf.Min(TotalAmmo, _maxMagazineAmmo - CurrentAmmo);
                CurrentAmmo += ammoToStock;
                _isShooting = false;
                _reloadingCoroutine = null;
            }

            if (!_infinityAmmo)
            {
                TotalAmmo -= ammoToStock;
            }
        }

        private void FinishReloading()
        {
            if (_finishReloadingSound)
            {
                _reloadAudioSourceComponent.PlayOneShot(_finishReloadingSound);
            }

            StopReloading();
        }

        private void StopReloading()
        {
            if (_reloadingCoroutine is not null)
            {
                StopCoroutine(_reloadingCoroutine);
                _reloadingCoroutine = null;

                // Without a finish sound the reload audio is cut off; with one, the reload audio
                // is left to play out.
                if (!_finishReloadingSound)
                {
                    _reloadAudioSourceComponent.Stop();
                }
            }
        }

        private Quaternion GetRotationBetweenVectors(Vector3 fromPosition, Vector3 toPosition, float spread = 0f)
        {
            Vector3 direction = toPosition - fromPosition;

            // Atan2 of the direction gives the angle around Z in degrees, plus the random spread;
            // a target straight above gives 90°.
            return Quaternion.AngleAxis(Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg + Random.Range(-spread, spread), Vector3.forward);
        }

        /// <summary>
        /// Takes a pickup of this weapon's own kind of ammo while the reserve is below its cap, and
        /// fills the reserve up to that cap at most.
        /// </summary>
        public bool CollectAmmo(AmmoBase ammo)
        {
            // The types are compared exactly, so a pickup of a subclass is refused; returning
            // false lets WeaponController offer the pickup to the next weapon.
            if (ammo.GetType() != _ammoPrefab.GetType() || TotalAmmo >= _maxTotalAmmo)
            {
                return false;
            }

            // With a reserve of 50, a cap of 60 and a pickup of 20, the reserve becomes 60 and the
            // extra 10 rounds are lost.
            TotalAmmo = Mathf.Min(TotalAmmo + ammo.Ammo, _maxTotalAmmo);

            return true;
        }

        public Texture GetHudImage()
        {
            return _hudImage;
        }
    }
}
