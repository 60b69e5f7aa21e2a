/*
 * Checks the HUD: the ammo line and the second weapon image after weapon pickups, the arrow's
 * angle toward the nearest weapon on the ground, and the countdown and scene load once no weapon
 * is left on the ground.
 */
using GARSALIX.TerrifyingTrip2.InventorySystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace GARSALIX.TerrifyingTrip2.Tests
{
    /// <summary>
    /// The HUD's weapon images and ammo line, the arrow and the countdown.
    /// </summary>
    public class HudTests : LevelTest
    {
        [Fact]
        public void TheAmmoLineShowsTheSecondWeaponWhoseImageStandsRightOfTheFirst()
        {
            Engine.Run(Time.deltaTime);
            // After one frame the line shows the starting weapon only, and the second image stays
            // hidden.
            Assert.Equal("12 / 30", _level.AmmoText.text);
            Assert.False(_level.SecondWeaponImage.gameObject.activeSelf);

            Touch(_level.Uzi.transform.position);
            Touch(_level.SecondUzi.transform.position);
            // After picking up both Uzis the line holds two entries, and the second image is
            // shown.
            Assert.Equal("30 / 60 30 / 60", _level.AmmoText.text);
            Assert.True(_level.SecondWeaponImage.gameObject.activeSelf);
            // The HUD image is 64 pixels wide, and the gap 2 at a scale factor of 1.
            Assert.Equal(_level.SelectedWeaponImage.transform.position.x + 66, _level.SecondWeaponImage.transform.position.x);
        }

        [Fact]
        public void TheArrowPointsAtTheNearestWeaponOnTheGroundAndWithNoneLeftTheNextSceneLoads()
        {
            Engine.Run(Time.deltaTime);
            Assert.Equal(0, _level.Arrow.transform.rotation.eulerAngles.z, 2);

            // The flamethrower at (-4, 0) is the nearest.
            Touch(new Vector3(-2, 1, 0));
            // The offset from the player at (-2, 1) to (-4, 0) is (-2, -1), and Atan2(-1, -2) is
            // -153.43°, which eulerAngles wraps into 0..360 as 206.57°.
            Assert.Equal(206.57f, _level.Arrow.transform.rotation.eulerAngles.z, 1);

            // Removes every weapon not in hand; Destroy takes effect at the end of the frame.
            foreach (Weapon weapon in Object.FindObjectsOfType<Weapon>())
            {
                if (!weapon.IsHanded)
                {
                    Object.Destroy(weapon.gameObject);
                }
            }

            // 1.1 s after the last ground weapon goes, the arrow is disabled and the countdown
            // reads 4; four seconds later build index 2 is active.
            Engine.Run(1.1f);
            Assert.False(_level.Arrow.enabled);
            Assert.Equal("4", _level.CountdownText.text);
            Engine.Run(4);
            Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        }
    }
}
