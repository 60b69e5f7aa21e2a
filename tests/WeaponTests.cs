/*
 * Drives a prepared level through simulated keys, mouse movement and scroll input, then checks
 * what the weapon system leaves behind: projectile counts, magazine and reserve ammo, aim
 * rotation, the current slot and where picked-up items end up. Each test touches item positions,
 * presses keys and advances the engine by set times before asserting on the level's weapons and
 * controller. Level.Set writes named fields such as ammo counts or the weapon array directly, so a
 * test can start from a chosen case without playing up to it.
 */
using System.Linq;
using GARSALIX.TerrifyingTrip2.Example;
using GARSALIX.TerrifyingTrip2.InventorySystem;
using GARSALIX.TerrifyingTrip2.WeaponSystem;
using UnityEngine;
using Xunit;

namespace GARSALIX.TerrifyingTrip2.Tests
{
    /// <summary>
    /// Firing, aiming, reloading, switching and picking up weapons and ammo.
    /// </summary>
    public class WeaponTests : LevelTest
    {
        [Fact]
        public void AShotTakesOneRoundForAllItsProjectilesAtTheRateOfShootingDelayAndNoneWhenEmpty()
        {
            Touch(_level.Shotgun.transform.position);
            Press(KeyCode.Mouse0);
            // One click makes six projectiles but removes a single round, so the magazine drops
            // from 6 to 5.
            Assert.Equal(6, Object.FindObjectsOfType<Projectile>().Length);
            Assert.Equal(5, _level.Shotgun.CurrentAmmo);

            Press(KeyCode.Alpha1);
            Input.SetKey(KeyCode.Mouse0, true);
            Engine.Run(1);
            Input.SetKey(KeyCode.Mouse0, false);
            Engine.Run(0.6f);
            // One shot each 0.25 s of ShootingDelay, each waited out to a whole frame.
            Assert.Equal(4, 12 - _level.Pistol.CurrentAmmo);

            Level.Set(_level.Pistol, "CurrentAmmo", 0);
            Input.SetKey(KeyCode.Mouse0, true);
            Engine.Run(0.5f);
            // With the magazine at zero, holding the button for half a second must produce no
            // projectiles and leave the count at zero rather than below it.
            Assert.Empty(Object.FindObjectsOfType<Projectile>());
            Assert.Equal(0, _level.Pistol.CurrentAmmo);
        }

        [Fact]
        public void TheCursorFollowsTheMouseAndHeldWeaponsAimAtIt()
        {
            Input.mousePosition = new Vector3(-5, 0, 0);
            // The short run lets the cursor pick up the new mouse position before the click fires.
            Engine.Run(0.04f);
            Press(KeyCode.Mouse0);
            // The mouse is left of the weapon, so the projectile's horizontal velocity is
            // negative.
            Assert.True(Object.FindObjectsOfType<Projectile>().Single().RigidbodyComponent.velocity.x < 0);

            Input.mousePosition = new Vector3(0, 5, 0);
            Engine.Run(0.04f);
            // With the mouse straight above, the pistol turns to about 90 degrees; the 80 to 100
            // range leaves room for rounding.
            Assert.InRange(_level.Pistol.transform.rotation.eulerAngles.z, 80, 100);
        }

        [Fact]
        public void ReloadingFillsTheMagazineFromTheReserveInOneStepOrByAmmoPerReloadUntilFiring()
        {
            Touch(_level.Laser.transform.position);
            Level.Set(_level.Laser, "CurrentAmmo", 4);
            Press(KeyCode.R);
            Engine.Run(1);
            // Laser: the magazine goes from 4 to 10 in one reload, so the 6 rounds it gains leave
            // 14 in the reserve.
            Assert.Equal(10, _level.Laser.CurrentAmmo);
            Assert.Equal(14, _level.Laser.TotalAmmo);

            Press(KeyCode.Alpha1);
            Level.Set(_level.Pistol, "CurrentAmmo", 2);
            Press(KeyCode.R);
            Engine.Run(1);
            // Pistol: the magazine goes from 2 to 12, the full 10 at once.
            Assert.Equal(12, _level.Pistol.CurrentAmmo);
            Assert.Equal(30, _level.Pistol.TotalAmmo);

            Touch(_level.Shotgun.transform.position);
            Level.Set(_level.Shotgun, "CurrentAmmo", 3);
            Press(KeyCode.R);
            Engine.Run(0.7f);
            // The shotgun gains one shell within 0.7 s, so it refills in steps rather than all at
            // once.
            Assert.Equal(4, _level.Shotgun.CurrentAmmo);

            Press(KeyCode.Mouse0);
            Engine.Run(1);
            // Firing stops the step reload, so the magazine goes from 4 to 3 and no shell follows.
            // The reserve of 11 shows that only the one earlier shell was taken.
            Assert.Equal(3, _level.Shotgun.CurrentAmmo);
            Assert.Equal(11, _level.Shotgun.TotalAmmo);

            // A reserve that runs out ends the reload; new shells wait for the next R.
            Level.Set(_level.Shotgun, "TotalAmmo", 1);
            Press(KeyCode.R);
            Engine.Run(1);
            Touch(_level.Ammo12mm.transform.position);
            Engine.Run(1);
            // The single shell in the reserve brings the magazine from 3 to 4. The ammo picked up
            // afterwards does not restart loading.
            Assert.Equal(4, _level.Shotgun.CurrentAmmo);
            Press(KeyCode.R);
            Engine.Run(1.5f);
            Assert.Equal(6, _level.Shotgun.CurrentAmmo);
            // A second R adds two shells, 4 to 6, and 6 are left in the reserve, so the pickup
            // must have added 8.
            Assert.Equal(6, _level.Shotgun.TotalAmmo);
        }

        [Fact]
        public void NumberKeysChooseAnOccupiedSlot()
        {
            Touch(_level.Shotgun.transform.position);

            Press(KeyCode.Alpha1);
            Assert.Equal(0, _level.WeaponController.CurrentWeapon.SlotIndex);
            Press(KeyCode.Alpha5);
            // Alpha5 points at an empty slot, so the pistol in slot 0 stays current.
            Assert.Equal(0, _level.WeaponController.CurrentWeapon.SlotIndex);
            Press(KeyCode.Alpha2);
            Assert.Equal(1, _level.WeaponController.CurrentWeapon.SlotIndex);
        }

        [Fact]
        public void QEAndTheScrollWheelCycleOverOccupiedSlots()
        {
            Touch(_level.Shotgun.transform.position);
            Touch(_level.Flamethrower.transform.position);
            Press(KeyCode.Alpha2);

            Press(KeyCode.E);
            // The occupied slots are 0, 1 and 3. E steps from 1 to 3 and skips the empty slot 2,
            // then wraps from 3 to 0; Q wraps back from 0 to 3.
            Assert.Equal(3, _level.WeaponController.CurrentWeapon.SlotIndex);
            Press(KeyCode.E);
            Assert.Equal(0, _level.WeaponController.CurrentWeapon.SlotIndex);
            Press(KeyCode.Q);
            Assert.Equal(3, _level.WeaponController.CurrentWeapon.SlotIndex);

            Input.SetAxis("Mouse ScrollWheel", -1);
            Engine.Run(Time.deltaTime);
            // One frame of negative scroll steps backward like Q, from 3 to 1.
            Assert.Equal(1, _level.WeaponController.CurrentWeapon.SlotIndex);
        }

        [Fact]
        public void WithEmptyHandsSwitchingDoesNothingAndTheFirstWeaponGoesToItsSlot()
        {
            Object.Destroy(_level.Pistol.gameObject);
            // Eight empty entries stand for a player with nothing held.
            Level.Set(_level.WeaponController, "_weapons", new Weapon[8]);

            Press(KeyCode.E);
            Touch(_level.Shotgun.transform.position);
            // E with nothing held must not fail, and the first weapon picked up becomes current.
            Assert.Same(_level.Shotgun, _level.WeaponController.CurrentWeapon);
        }

        [Fact]
        public void AWeaponGoesToItsSlotOrBesideATwoHandedOneAndAnOccupiedOneHandedSlotLeavesItOnTheGround()
        {
            Weapon spare = Object.Instantiate(_level.Shotgun, new Vector3(-2, -2, 0), Quaternion.identity);

            Touch(_level.Shotgun.transform.position);
            Assert.Same(_level.Shotgun, _level.WeaponController.CurrentWeapon);
            Assert.Equal("Right hand", _level.Shotgun.transform.parent.gameObject.name);

            Touch(spare.transform.position);
            Assert.False(spare.IsHanded);
            // A second shotgun finds its slot taken, so it stays on the ground, not handed and
            // without a parent.
            Assert.Null(spare.transform.parent);
            Assert.Same(_level.Shotgun, _level.WeaponController.CurrentWeapon);

            Touch(_level.Uzi.transform.position);
            Touch(_level.SecondUzi.transform.position);
            Assert.Same(_level.Uzi, _level.WeaponController.CurrentWeapon);
            // The second Uzi pairs with the first as its SecondWeapon and goes to the left hand
            // instead of taking a slot.
            Assert.Same(_level.SecondUzi, _level.Uzi.SecondWeapon);
            Assert.Equal("Left hand", _level.SecondUzi.transform.parent.gameObject.name);

            Press(KeyCode.Mouse0);
            Assert.Equal(29, _level.Uzi.CurrentAmmo);
            // One click fires both Uzis, and each loses one round.
            Assert.Equal(29, _level.SecondUzi.CurrentAmmo);
        }

        [Fact]
        public void AmmoRaisesTheReserveOfAHeldWeaponOfItsKindUpToTheCapOrStaysOnTheGround()
        {
            Touch(_level.Ammo12mm.transform.position);
            // The Unity object's bool conversion shows the 12mm ammo still exists, because no held
            // weapon takes it.
            Assert.True(_level.Ammo12mm);
            Assert.False(_level.Ammo12mm.IsHanded);

            Touch(_level.Ammo9mm.transform.position);
            Assert.Equal(40, _level.Pistol.TotalAmmo);
            // The 9mm ammo raises the pistol reserve to 40 and is destroyed, so the object now
            // compares false.
            Assert.False(_level.Ammo9mm);
        }
    }
}
