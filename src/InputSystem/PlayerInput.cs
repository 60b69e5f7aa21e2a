/*
 * Drives the player. Each frame it reads keyboard and mouse to move and aim, and passes fire,
 * reload and weapon-choice commands to the WeaponController. It also tracks health, which
 * regenerates and drops when a Bug touches the player. Update gathers input and applies
 * regeneration, FixedUpdate turns the body toward the mouse and sets the velocity, and LateUpdate
 * writes the rounded health to the text. Once health reaches zero all three stop, and a coroutine
 * loads another scene after the death delay.
 */
using GARSALIX.TerrifyingTrip2.BattleSystem;
using GARSALIX.TerrifyingTrip2.WeaponSystem;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace GARSALIX.TerrifyingTrip2.InputSystem
{
    [RequireComponent(typeof(WeaponController))]
    [RequireComponent(typeof(Rigidbody2D))]
    [DisallowMultipleComponent]
    public class PlayerInput : MonoBehaviour
    {
        [SerializeField] private float _movementSpeed = default;
        [SerializeField] private Rigidbody2D _rigidbodyComponent = default;
        [SerializeField] private SpriteRenderer _spriteRendererComponent = default;
        /// <summary>
        /// When non-zero, the facing angle is rounded to a multiple of this step in degrees; zero
        /// keeps the exact angle.
        /// </summary>
        [SerializeField] private float _devidedTo = default;
        [SerializeField] private Sprite _mainSprite = default;
        [SerializeField] private Sprite _lyingSprite = default;
        [SerializeField] private WeaponController _weaponController = default;
        [SerializeField] private TextMeshProUGUI _healthText = default;

        [SerializeField] private float _demage;
        [SerializeField] private float _heal;
        [SerializeField] private float _deathTime;

        private Vector2 _movementDirection = Vector2.zero;

        [field: SerializeField] public float Health { get; set; }

        private void OnCollisionEnter2D(Collision2D collision)
        {
            // A dead player ignores further hits, so the death sequence below starts only once.
            if (Health <= 0)
            {
                return;
            }

            if (collision.gameObject.GetComponent<Bug>())
            {
                Health -= _demage;
            }

            // On death, health is clamped to zero, the player stops, the lying sprite is shown,
            // weapon use is turned off, and the previous scene is loaded after the death delay.
            if (Health <= 0)
            {
                Health = 0;
                _rigidbodyComponent.velocity = Vector2.zero;
                _spriteRendererComponent.sprite = _lyingSprite;
                StopAllCoroutines();
                _weaponController.enabled = false;
                StartCoroutine(DeathCoroutine());
            }
        }

        private System.Collections.IEnumerator DeathCoroutine()
        {
            yield return new WaitForSeconds(_deathTime);
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
        }
    

        private void Update()
        {
            if (Health <= 0)
            {
                return;
            }

            // Regeneration adds _heal once per frame, and the clamp below caps health at 100; for
            // example, 99.5 plus 1 gives 100.5, which is cut to 100.
            if (Health <= 100)
            {
                Health += _heal;
            }

            if(Health > 100)
            {
                Health = 100;
            }

            // Raw axes give -1, 0 or 1, and normalizing keeps diagonal movement at the same speed;
            // for example, (1, 1) becomes about (0.71, 0.71).
            _movementDirection = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical")).normalized;

            // Press, release and hold are checked separately, so on the press frame both
            // StartShooting and Shooting run and the first shot fires at once.
            if (Input.GetMouseButtonDown(0))
            {
                _weaponController.StartShooting();
            }

            if (Input.GetMouseButtonUp(0))
            {
                _weaponController.FinishShooting();
            }

            if (Input.GetMouseButton(0))
            {
                _weaponController.Shooting();
            }

            if (Input.GetKeyDown(KeyCode.R))
            {
                _weaponController.StartReloading();
            }

            if (Input.GetKeyDown(KeyCode.Q) || Input.GetAxisRaw("Mouse ScrollWheel") < 0f)
            {
                _weaponController.SwitchWeapon(-1);
            }

            if (Input.GetKeyDown(KeyCode.E) || Input.GetAxisRaw("Mouse ScrollWheel") > 0f)
            {
                _weaponController.SwitchWeapon(1);
            }

            // Keys 1 to 8 map to slots 0 to 7; the else-if chain acts only on the lowest of these
            // keys pressed in a frame.
            if (Input.GetKeyDown(KeyCode.Alpha1))
            {
                _weaponController.ChooseWeapon(0);
            }
            else if (Input.GetKeyDown(KeyCode.Alpha2))
            {
                _weaponController.ChooseWeapon(1);
            }
            else if (Input.GetKeyDown(KeyCode.Alpha3))
            {
                _weaponController.ChooseWeapon(2);
            }
            else if (Input.GetKeyDown(KeyCode.Alpha4))
            {
                _weaponController.ChooseWeapon(3);
            }
            else if (Input.GetKeyDown(KeyCode.Alpha5))
            {
                _weaponController.ChooseWeapon(4);
            }
            else if (Input.GetKeyDown(KeyCode.Alpha6))
            {
                _weaponController.ChooseWeapon(5);
            }
            else if (Input.GetKeyDown(KeyCode.Alpha7))
            {
                _weaponController.ChooseWeapon(6);
            }
            else if (Input.GetKeyDown(KeyCode.Alpha8))
            {
                _weaponController.ChooseWeapon(7);
            }
        }

        private void FixedUpdate()
        {
            if (Health <= 0)
            {
                return;
            }

            RotateToMousePosition();
            // The speed is also multiplied by the fixed step, so the velocity in units per second
            // is _movementSpeed × fixedDeltaTime; for example, 300 × 0.02 gives 6.
            _rigidbodyComponent.velocity = _movementDirection * _movementSpeed * Time.fixedDeltaTime;
        }

        private void LateUpdate()
        {
            // Runs in LateUpdate, so the text shows health after this frame's regeneration and any
            // damage taken.
            _healthText.text = $"HP: {Mathf.RoundToInt(Health)}";
        }

        private void RotateToMousePosition()
        {
            Vector3 mouseScreenPosition = Input.mousePosition;
            Vector3 screenPosition = Camera.main.WorldToScreenPoint(transform.position);

            // Subtracting the player's screen position gives the mouse offset from the player, so
            // the angle is measured around the player and not around the screen corner.
            mouseScreenPosition.x -= screenPosition.x;
            mouseScreenPosition.y -= screenPosition.y;

            var angle = Mathf.Atan2(mouseScreenPosition.y, mouseScreenPosition.x) * Mathf.Rad2Deg;

            transform.rotation = Quaternion.Euler(new Vector3(0, 0, _devidedTo == 0 ? angle : GetDevidedNumber(angle, _devidedTo)));
        }

        private float GetDevidedNumber(float number, float devidedTo)
        {
            // Rounds to the nearest multiple of the step; with a 45° step, 52° gives round(1.16) ×
            // 45 = 45°, and 70° gives round(1.56) × 45 = 90°.
            return Mathf.Round(number / devidedTo) * devidedTo;
        }
    }
}
