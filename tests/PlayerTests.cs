/*
 * Checks the player's movement from the Horizontal and Vertical axes, turning toward the mouse,
 * health regeneration and its text, and damage from touching bugs through death to the scene loads
 * that follow. Each test sets input or fields directly and runs the engine for fixed seconds
 * before it asserts.
 */
using GARSALIX.TerrifyingTrip2.Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace GARSALIX.TerrifyingTrip2.Tests
{
    /// <summary>
    /// Moving, turning, regenerating and dying.
    /// </summary>
    public class PlayerTests : LevelTest
    {
        [Fact]
        public void AnAxisMovesThePlayerAtItsSpeedAndADiagonalIsNoFaster()
        {
            Input.SetAxis("Horizontal", 1);
            Engine.Run(1);

            // 250 * 0.02 = 5 units a second; the first frame sets the direction after its step.
            Assert.InRange(_level.Player.transform.position.x, 4.8f, 5);

            // One frame at axis 0 comes before the position reset, since the direction lags a
            // frame behind the axes, as the comment above notes.
            Input.SetAxis("Horizontal", 0);
            Engine.Run(Time.deltaTime);
            _level.Player.transform.position = new Vector3(0, 0, 0);
            Input.SetAxis("Horizontal", 1);
            Input.SetAxis("Vertical", 1);
            Engine.Run(1);

            Vector3 position = _level.Player.transform.position;
            // A diagonal covers about the same 5 units, not 5 along each axis: x and y each come
            // out near 5 / √2 ≈ 3.54.
            Assert.InRange(Vector2.Distance(position, Vector2.zero), 4.8f, 5.01f);
            Assert.Equal(position.x, position.y, 3);
        }

        [Fact]
        public void ThePlayerTurnsTowardTheMouseInStepsWhenSet()
        {
            Input.mousePosition = new Vector3(0, 5, 0);
            Engine.Run(0.04f);
            // A mouse at (0, 5) gives Atan2(5, 0), which is 90°.
            Assert.Equal(90, _level.Player.transform.rotation.eulerAngles.z, 2);

            // Level.Set writes the private field _devidedTo by name. With it at 45, a mouse at (5,
            // 4), at Atan2(4, 5) ≈ 38.66°, is expected to give 45°.
            Level.Set(_level.Player, "_devidedTo", 45);
            Input.mousePosition = new Vector3(5, 4, 0);
            Engine.Run(0.04f);
            Assert.Equal(45, _level.Player.transform.rotation.eulerAngles.z, 2);
        }

        [Fact]
        public void HealthRegeneratesEachFrameUpTo100AndIsShown()
        {
            _level.Player.Health = 50;
            Engine.Run(0.5f);
            // 0.5 s is 25 frames, and 1.25 gained over 25 frames is 0.05 a frame; the text shows
            // 51.25 as the whole number 51.
            Assert.Equal(51.25f, _level.Player.Health, 3);
            Assert.Equal("HP: 51", _level.HealthText.text);

            _level.Player.Health = 99.99f;
            Engine.Run(0.04f);
            // 99.99 plus a frame's gain is expected to stop at exactly 100.
            Assert.Equal(100, _level.Player.Health);
            Assert.Equal("HP: 100", _level.HealthText.text);
        }

        [Fact]
        public void ABugTakesHealthAndAtZeroThePlayerLiesDownAndThePreviousSceneLoads()
        {
            _level.Player.Health = 40;
            Touch(_level.Bugs[0].transform.position);
            // Bug 0 takes about 25. The range leaves room for 2 frames × 0.05 of regeneration,
            // which gives 15.1.
            Assert.InRange(_level.Player.Health, 15, 15.2f);

            Touch(_level.Bugs[1].transform.position);
            // The second bug takes the rest, and health is expected to stop at exactly 0, with the
            // lying sprite shown and the weapon controller disabled.
            Assert.Equal(0, _level.Player.Health);
            Assert.Equal("Player lying", _level.Player.gameObject.GetComponent<SpriteRenderer>().sprite.name);
            Assert.False(_level.WeaponController.enabled);

            // Index 1 is still active 1.9 s after death and index 0 by 2.1 s, so the load falls in
            // between.
            Engine.Run(1.9f);
            Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
            Engine.Run(0.2f);
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        }
    }
}
