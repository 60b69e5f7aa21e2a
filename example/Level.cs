/*
 * Builds the whole playable scene in code and returns a Level whose fields point at the pieces a
 * host needs to drive and read it. Build makes objects in a fixed order: layer rules, camera, HUD
 * elements, player and hands, projectile and weapon prefabs, pickups, remains prefabs, bugs, and
 * then the wiring of player, controller and game manager. Each private helper creates one
 * GameObject with its components and fills its serialized fields through Set by name, not through
 * constructors. Values that every weapon shares are set first and each weapon's own list last, so
 * the later values win.
 */
using System;
using System.Reflection;
using GARSALIX.TerrifyingTrip2.BattleSystem;
using GARSALIX.TerrifyingTrip2.Game;
using GARSALIX.TerrifyingTrip2.Hud;
using GARSALIX.TerrifyingTrip2.InputSystem;
using GARSALIX.TerrifyingTrip2.InventorySystem;
using GARSALIX.TerrifyingTrip2.WeaponSystem;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace GARSALIX.TerrifyingTrip2.Example
{
    /// <summary>
    /// The one level, built in code as a scene would hold it: the camera, the game manager, the
    /// player with a pistol in hand, one weapon of each kind and two kinds of ammo on the ground,
    /// three bugs and the HUD. Prefabs are kept inactive; art and sounds are named placeholders.
    /// </summary>
    public class Level
    {
        /// <summary>
        /// Weapons and ammo pickups share WeaponLayer. Bugs get no layer, so they stay on layer 0,
        /// which projectiles still collide with.
        /// </summary>
        public const int PlayerLayer = 8;
        public const int WeaponLayer = 9;
        public const int ProjectileLayer = 10;

        public PlayerInput Player;
        public WeaponController WeaponController;
        public Weapon Pistol;
        public Weapon Shotgun;
        public Weapon Uzi;
        public Weapon SecondUzi;
        public Weapon Flamethrower;
        public Weapon Laser;
        public Weapon Launcher;
        public Ammo9mm Ammo9mm;
        public Ammo12mm Ammo12mm;
        public Bug[] Bugs;
        public ExplodedBug ExplodedBugPrefab;
        public SlicedBug SlicedBugPrefab;
        public RawImage SelectedWeaponImage;
        public RawImage SecondWeaponImage;
        public RawImage Arrow;
        public TMP_Text AmmoText;
        public TextMeshProUGUI HealthText;
        public TextMeshProUGUI CountdownText;

        /// <summary>
        /// Loads the level as build index 1, so that dying loads 0 and winning loads 2.
        /// </summary>
        public static Level Build()
        {
            Level level = new Level();
            // Program keeps reading commands only while the active scene has build index 1. The
            // load is done before any object is created.
            SceneManager.LoadScene(1);
            Input.ResetInputAxes();
            // With these three rules a projectile passes through other projectiles, the player,
            // weapons and pickups, so in practice it can hit bugs and other layer-0 bodies.
            Physics2D.IgnoreLayerCollision(ProjectileLayer, ProjectileLayer);
            Physics2D.IgnoreLayerCollision(ProjectileLayer, PlayerLayer);
            Physics2D.IgnoreLayerCollision(ProjectileLayer, WeaponLayer);
            new GameObject("Main Camera", typeof(Camera));

            Canvas canvas = new GameObject("Canvas").AddComponent<Canvas>();
            level.SelectedWeaponImage = Image("Selected weapon", 10, 440);
            // Both weapon images sit at the same point. The second one starts hidden, and
            // Program's status line names it only while it is active.
            level.SecondWeaponImage = Image("Second weapon", 10, 440);
            level.SecondWeaponImage.gameObject.SetActive(false);
            level.Arrow = Image("Arrow", 320, 440);
            level.AmmoText = new GameObject("Ammo", typeof(RectTransform)).AddComponent<TextMeshProUGUI>();
            level.HealthText = new GameObject("Health", typeof(RectTransform)).AddComponent<TextMeshProUGUI>();
            level.CountdownText = new GameObject("Countdown", typeof(RectTransform)).AddComponent<TextMeshProUGUI>();

            GameObject player = new GameObject("Player", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(AudioSource)) { layer = PlayerLayer };
            // This source and its clip are handed to the WeaponController as _audioSourceComponent
            // further down.
            player.GetComponent<AudioSource>().clip = new AudioClip { name = "switch weapon", length = 0.2f };
            // Child adds the offset to the player's position, so with the player at the origin the
            // hands are at (0.4, 0.3) and (0.4, -0.3).
            Transform leftHand = Child("Left hand", player, 0.4f, 0.3f);
            Transform rightHand = Child("Right hand", player, 0.4f, -0.3f);
            // Awake runs inside AddComponent, before any Set below. Only Start, on the first
            // Engine.Run, sees the wired fields.
            level.WeaponController = player.AddComponent<WeaponController>();
            level.Player = player.AddComponent<PlayerInput>();

            // One Bullet prefab is shared by the pistol's 9mm ammo and the Uzis' 9.2mm ammo.
            Projectile bullet = Projectile<Projectile>("Bullet", 0.2f);
            AmmoBase uziAmmo = Prefab<Ammo9_2mm>("9.2mm", "ProjectilePrefab", bullet);
            // The pistol is placed at the right hand's position, and the field pairs after its
            // ammo override the defaults in Weapon.
            level.Pistol = Weapon("Pistol", rightHand.position.x, rightHand.position.y, Prefab<Ammo9mm>("9mm", "ProjectilePrefab", bullet),
                "SlotIndex", 0, "CurrentAmmo", 12, "TotalAmmo", 30, "_maxMagazineAmmo", 12, "_maxTotalAmmo", 40, "_infinityAmmo", true, "ShootingDelay", 0.25f);
            // Pellets carry IsExploding, so a bug killed by one leaves exploded remains. Shotgun
            // spread 15 replaces the shared default of 2.
            level.Shotgun = Weapon("Shotgun", 3, 0, Prefab<Ammo12mm>("12mm", "ProjectilePrefab", Projectile<Projectile>("Pellet", 0.1f, "IsExploding", true)),
                "SlotIndex", 1, "CurrentAmmo", 6, "TotalAmmo", 12, "_maxMagazineAmmo", 6, "_maxTotalAmmo", 24, "ShootingDelay", 0.6f,
                "_projectilesPerShot", 6, "_spread", 15, "_distance", 6, "AmmoPerReload", 1, "ReloadingDelay", 0.4f);
            // The same ammo prefab and the same field list serve both Uzis, so their settings
            // cannot drift apart.
            object[] uzi = { "SlotIndex", 2, "CurrentAmmo", 30, "TotalAmmo", 60, "_maxMagazineAmmo", 30, "_maxTotalAmmo", 90,
                "ShootingDelay", 0.1f, "_damage", 6, "_spread", 5, "IsTwoHanded", true };
            level.Uzi = Weapon("Uzi", 0, 4, uziAmmo, uzi);
            level.SecondUzi = Weapon("Uzi", 0, -4, uziAmmo, uzi);
            level.Flamethrower = Weapon("Flamethrower", -4, 0, Prefab<AmmoGasCylinder>("Gas cylinder", "ProjectilePrefab",
                Projectile<Flame>("Flame", 0.5f, "_scaleSpeed", 1, "_rotationSpeed", 180)),
                "SlotIndex", 3, "CurrentAmmo", 50, "TotalAmmo", 100, "_maxMagazineAmmo", 50, "_maxTotalAmmo", 200, "ShootingDelay", 0.05f,
                "_damage", 2, "_distance", 4, "_projectileSpeed", 6, "_spread", 10);
            // The laser ray carries IsSlicing, so a bug it kills leaves sliced remains.
            level.Laser = Weapon("Laser", 4, 4, Prefab<AmmoBattery>("Battery", "ProjectilePrefab", Projectile<LaserRay>("Laser ray", 0.2f, "IsSlicing", true)),
                "SlotIndex", 4, "CurrentAmmo", 10, "TotalAmmo", 20, "_maxMagazineAmmo", 10, "_maxTotalAmmo", 40, "ShootingDelay", 0.4f,
                "_damage", 30, "_distance", 12, "_projectileSpeed", 30, "_spread", 0);
            // The missile's explosion prefab is built inline, and the missile is also flagged
            // IsExploding.
            level.Launcher = Weapon("Missile launcher", -4, -4, Prefab<AmmoMissile>("Missiles", "ProjectilePrefab", Projectile<Missile>("Missile", 0.3f,
                "IsExploding", true, "_explosionPower", 2, "_explosionRadius", 3, "_explosionPrefab", Prefab<Explosion>("Explosion"))),
                "SlotIndex", 5, "CurrentAmmo", 1, "TotalAmmo", 4, "_maxMagazineAmmo", 1, "_maxTotalAmmo", 6, "ShootingDelay", 1,
                "_damage", 50, "_distance", 6, "_projectileSpeed", 10, "_spread", 0);
            // Weapon adds the shot source before the reload source, and GetComponent returns the
            // first match. So the looping flame clip goes on the shot source.
            AudioSource flame = level.Flamethrower.gameObject.GetComponent<AudioSource>();
            flame.loop = true;
            flame.clip = new AudioClip { name = "Flamethrower flame", length = 1 };
            // This sound is not among the seven that Weapon sets, so only the flamethrower has it.
            Set(level.Flamethrower, "_finishShootingSound", new AudioClip { name = "Flamethrower finishShooting", length = 0.2f });
            // Pickups lie on WeaponLayer, so shots pass through them; they hold 20 and 8 rounds.
            level.Ammo9mm = Pickup<Ammo9mm>("9mm rounds", -2, 4, 20);
            level.Ammo12mm = Pickup<Ammo12mm>("12mm shells", 2, -4, 8);

            // The 4 and 2 are piece counts for Remains.
            level.ExplodedBugPrefab = Remains<ExplodedBug>("Exploded bug", 4, "_fragmentationForce", 3, "_explodingDistance", 3);
            level.SlicedBugPrefab = Remains<SlicedBug>("Sliced bug", 2, "_fragmentationForce", 2);
            // Bug reads the remains prefabs from this Level, so the two lines above must run first
            // or every bug gets null prefabs.
            level.Bugs = new[] { level.Bug(8, 0), level.Bug(8, 3), level.Bug(-8, 0) };

            level.Pistol.transform.parent = rightHand;
            level.Pistol.SetToHand();
            level.SelectedWeaponImage.texture = level.Pistol.GetHudImage();
            // Eight slots, with only the pistol present at the start. The SlotIndex values 0 to 5
            // given above all fit in this array.
            Weapon[] weapons = new Weapon[8];
            weapons[0] = level.Pistol;

            // The same AudioSource that holds the "switch weapon" clip becomes the controller's
            // source.
            Set(level.WeaponController, "_weapons", weapons, "_leftHandTransform", leftHand, "_rightHandTransform", rightHand,
                "_audioSourceComponent", player.GetComponent<AudioSource>());
            // The ints 250, 0, 25, 2 and 100 pass through Set, which converts them to each target
            // field's primitive type.
            Set(level.Player, "_movementSpeed", 250, "_rigidbodyComponent", player.GetComponent<Rigidbody2D>(),
                "_spriteRendererComponent", player.GetComponent<SpriteRenderer>(), "_devidedTo", 0, "_mainSprite", new Sprite { name = "Player" },
                "_lyingSprite", new Sprite { name = "Player lying" }, "_weaponController", level.WeaponController, "_healthText", level.HealthText,
                "_demage", 25, "_heal", 0.05f, "_deathTime", 2, "Health", 100);
            // The countdown text and arrow image go to this collector, with a 5-second time to
            // win.
            Set(player.AddComponent<CollectorController>(), "_weaponController", level.WeaponController, "_arrowImage", level.Arrow,
                "_timeToWinText", level.CountdownText, "_timeToWin", 5);

            GameManager gameManager = new GameObject("Game manager").AddComponent<GameManager>();
            // Set returns the HudManager it filled, so it can be assigned directly.
            gameManager.HudManager = Set(canvas.gameObject.AddComponent<HudManager>(), "_selectedWeapon", level.SelectedWeaponImage,
                "_secondWeapon", level.SecondWeaponImage, "_selectedWeaponRectTransform", level.SelectedWeaponImage.transform,
                "_secondWeaponRectTransform", level.SecondWeaponImage.transform, "_canvas", canvas, "_weaponController", level.WeaponController,
                "_ammoText", level.AmmoText);
            gameManager.CursorTransform = new GameObject("Cursor").transform;
            gameManager.PlayerTransform = player.transform;

            return level;
        }

        /// <summary>
        /// Sets serialized fields by name, as a scene does; a [field: SerializeField] property goes
        /// by its own name, and a number takes the field's type.
        /// </summary>
        public static T Set<T>(T target, params object[] namesAndValues)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

            // An odd number of arguments makes the last name read past the array and throw
            // IndexOutOfRangeException.
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                FieldInfo field = null;

                // The loop stops at the first type that declares the field. A name that is found
                // nowhere runs past object to a null type and throws.
                for (Type type = target.GetType(); field == null; type = type.BaseType)
                {
                    field = type.GetField((string)namesAndValues[i], flags) ?? type.GetField($"<{namesAndValues[i]}>k__BackingField", flags);
                }

                object value = namesAndValues[i + 1];
                // A number headed for a primitive field is first converted to that field's type.
                // Sprites, components and arrays are stored as given.
                field.SetValue(target, value is IConvertible && field.FieldType.IsPrimitive ? Convert.ChangeType(value, field.FieldType) : value);
            }

            return target;
        }

        private Bug Bug(float x, float y)
        {
            GameObject bug = new GameObject("Bug", typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(SpriteRenderer));
            bug.transform.position = new Vector3(x, y, 0);
            // Each bug starts with 30 health, and its remains prefabs are this Level's.
            return Set(bug.AddComponent<Bug>(), "_health", 30, "_explodedBugPrefab", ExplodedBugPrefab, "_slicedBugPrefab", SlicedBugPrefab);
        }

        /// <summary>
        /// Gives every weapon the same parts and defaults: a muzzle 0.6 right of centre, a 1 by 0.5
        /// box, two audio sources, and seven named sounds. Then it applies the weapon's own pairs,
        /// which overwrite any default of the same name.
        /// </summary>
        private static Weapon Weapon(string name, float x, float y, AmmoBase ammo, params object[] fields)
        {
            GameObject gameObject = new GameObject(name) { layer = WeaponLayer };
            gameObject.transform.position = new Vector3(x, y, 0);
            AudioSource shotAudioSource = gameObject.AddComponent<AudioSource>();
            // This second source serves both reloading and picking up.
            AudioSource audioSource = gameObject.AddComponent<AudioSource>();
            BoxCollider2D boxCollider = gameObject.AddComponent<BoxCollider2D>();
            boxCollider.size = new Vector2(1, 0.5f);
            SpriteRenderer spriteRenderer = gameObject.AddComponent<SpriteRenderer>();
            spriteRenderer.sprite = new Sprite { name = name };
            Weapon weapon = Set(gameObject.AddComponent<Weapon>(), "_ammoPrefab", ammo, "_muzzleTransform", Child("Muzzle", gameObject, 0.6f, 0),
                "_spriteRendererComponent", spriteRenderer, "_boxColliderComponent", boxCollider, "_shotAudioSourceComponent", shotAudioSource,
                "_reloadAudioSourceComponent", audioSource, "_PickUpAudioSourceComponent", audioSource, "_outHandImage", spriteRenderer.sprite,
                "_inHandImage", new Sprite { name = name + " in hand" }, "_hudImage", new Texture { name = name + " HUD", width = 64, height = 32 },
                "_projectilesPerShot", 1, "StartReloadingDelay", 0.3f, "ReloadingDelay", 0.5f, "_projectileSpeed", 20, "_distance", 10, "_spread", 2,
                "_damage", 10);

            foreach (string sound in new[] { "shooting", "reloading", "cannotShoot", "cannotReload", "startReloading", "finishReloading", "pickUp" })
            {
                // For the pistol and "shooting" this sets _shootingSound to a clip named "Pistol
                // shooting".
                Set(weapon, $"_{sound}Sound", new AudioClip { name = $"{name} {sound}", length = 0.2f });
            }

            return Set(weapon, fields);
        }

        /// <summary>
        /// The object is made inactive before the component is added. Wake skips inactive objects
        /// and frames start only running scripts, so a prefab sits in the scene without Awake,
        /// Start or updates.
        /// </summary>
        private static T Prefab<T>(string name, params object[] fields) where T : Component
        {
            GameObject gameObject = new GameObject(name);
            gameObject.SetActive(false);
            return Set(gameObject.AddComponent<T>(), fields);
        }

        private static T Projectile<T>(string name, float size, params object[] fields) where T : Projectile
        {
            T projectile = Prefab<T>(name, fields);
            projectile.gameObject.layer = ProjectileLayer;
            projectile.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
            projectile.gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
            // Rigidbody2D is added last and stored in the public field RigidbodyComponent.
            return Set(projectile, "RigidbodyComponent", projectile.gameObject.AddComponent<Rigidbody2D>());
        }

        /// <summary>
        /// Remains whose pieces stand around the centre, each with a Rigidbody2D.
        /// </summary>
        private static T Remains<T>(string name, int pieces, params object[] fields) where T : Component
        {
            T remains = Prefab<T>(name, fields);
            Rigidbody2D[] rigidbodies = new Rigidbody2D[pieces];

            for (int i = 0; i < pieces; i++)
            {
                // Pieces are spaced evenly on a circle of radius 0.3. With 4 pieces the angles are
                // 0, 90, 180 and 270 degrees, giving (0.3, 0), (0, 0.3), (-0.3, 0) and (0, -0.3);
                // with 2 pieces the points are (0.3, 0) and (-0.3, 0).
                float angle = i * 2 * MathF.PI / pieces;
                rigidbodies[i] = Child("Piece", remains.gameObject, 0.3f * MathF.Cos(angle), 0.3f * MathF.Sin(angle)).gameObject.AddComponent<Rigidbody2D>();
            }

            return Set(remains, "_childRigidbodyComponents", rigidbodies);
        }

        private static T Pickup<T>(string name, float x, float y, int ammo) where T : AmmoBase
        {
            GameObject gameObject = new GameObject(name, typeof(BoxCollider2D), typeof(SpriteRenderer)) { layer = WeaponLayer };
            gameObject.transform.position = new Vector3(x, y, 0);
            return Set(gameObject.AddComponent<T>(), "_ammo", ammo);
        }

        private static RawImage Image(string name, float x, float y)
        {
            GameObject gameObject = new GameObject(name, typeof(RectTransform));
            // The given x and y are written as the image's world position; the image is not
            // parented to the canvas.
            gameObject.transform.position = new Vector3(x, y, 0);
            return gameObject.AddComponent<RawImage>();
        }

        private static Transform Child(string name, GameObject parent, float x, float y)
        {
            Transform child = new GameObject(name).transform;
            // The offset is added to the parent's current world position, and the parent is set
            // afterwards.
            child.position = parent.transform.position + new Vector3(x, y, 0);
            child.parent = parent.transform;
            return child;
        }
    }
}
