/*
 * Tests combat in the example level by driving the player with input, running the engine for set
 * times and then finding projectiles, flames, rays, remains and bug bodies with FindObjectsOfType.
 * Each test starts from a freshly built level. Touch puts the player on a weapon's spot for two
 * frames, which the tests expect to pick that weapon up. Press holds a key for one frame and
 * releases it for the next. Pieces and FliesAwayFromThePlayer are shared checks on the rigid
 * bodies parented to a remains object.
 */
using System.Linq;
using GARSALIX.TerrifyingTrip2.BattleSystem;
using GARSALIX.TerrifyingTrip2.WeaponSystem;
using UnityEngine;
using Xunit;

namespace GARSALIX.TerrifyingTrip2.Tests
{
    /// <summary>
    /// Projectiles, explosions, bugs and their remains.
    /// </summary>
    public class BattleTests : LevelTest
    {
        [Fact]
        public void ProjectilesGoOnAHitOrPastTheirRangeFlamesGrowAndARayStretchesOverItsPath()
        {
            // The 0.04 s run gives the player two frames to turn toward the mouse before the shot.
            Input.mousePosition = new Vector3(8, 0, 0);
            Engine.Run(0.04f);
            Press(KeyCode.Mouse0);
            // The bullet meets the bug at 8 before it has flown its range of 10.
            Engine.Run(0.4f);
            // No projectile is left after 0.4 s, so the bullet ended on its hit rather than at its
            // range.
            Assert.Empty(Object.FindObjectsOfType<Projectile>());

            // The test expects this shot to still be flying after 0.4 s and to be gone 0.2 s
            // later, once it is past its range.
            Input.mousePosition = new Vector3(0, 9, 0);
            Engine.Run(0.2f);
            Press(KeyCode.Mouse0);
            Engine.Run(0.4f);
            Assert.Single(Object.FindObjectsOfType<Projectile>());
            Engine.Run(0.2f);
            Assert.Empty(Object.FindObjectsOfType<Projectile>());

            // After picking up the flamethrower, the first flame found is the one to watch.
            Touch(_level.Flamethrower.transform.position);
            Press(KeyCode.Mouse0);
            Flame flame = Object.FindObjectsOfType<Flame>().First();
            float scale = flame.transform.localScale.x;
            Engine.Run(0.2f);
            // 0.2 s is 10 frames of 0.02 s, and the scale is expected to grow by 0.2 in that time,
            // which is one unit a second, checked to 3 decimals.
            Assert.Equal(scale + 0.2f, flame.transform.localScale.x, 3);

            Touch(_level.Laser.transform.position);
            // The button stays held, so the laser keeps firing and exactly one ray is expected to
            // exist.
            Input.SetKey(KeyCode.Mouse0, true);
            Engine.Run(Time.deltaTime);
            LaserRay ray = Object.FindObjectsOfType<LaserRay>().Single();
            Vector3 start = ray.transform.position;
            Engine.Run(0.1f);
            Assert.True(ray.transform.localScale.x > 1);
            // The ray's x scale is expected to equal the distance its position moved over the 0.1
            // s, so it stretches over the path it covered.
            Assert.Equal(Vector3.Distance(start, ray.transform.position), ray.transform.localScale.x, 3);
        }

        [Fact]
        public void ExplodedPiecesArePushedWithinTheirDistanceAndSlicedOnesAlways()
        {
            // The two exploded remains stand at x 1 and x 5, and the sliced one stands five units
            // up the y axis.
            ExplodedBug near = Object.Instantiate(_level.ExplodedBugPrefab, new Vector3(1, 0, 0), Quaternion.identity);
            ExplodedBug far = Object.Instantiate(_level.ExplodedBugPrefab, new Vector3(5, 0, 0), Quaternion.identity);
            SlicedBug sliced = Object.Instantiate(_level.SlicedBugPrefab, new Vector3(0, 5, 0), Quaternion.identity);
            // One frame is enough for the pieces to get their velocity.
            Engine.Run(Time.deltaTime);

            Assert.All(Pieces(near).Concat(Pieces(sliced)), FliesAwayFromThePlayer);
            // Pieces of the far remains are expected to be at rest, with a speed of exactly zero.
            Assert.All(Pieces(far), piece => Assert.Equal(0, piece.velocity.magnitude));
        }

        [Fact]
        public void AnExplodingKillLeavesExplodedRemainsAndTooLittleDamageLeavesTheBug()
        {
            // With the shotgun picked up, the player stands at (6, 0) and aims at the first bug.
            Touch(_level.Shotgun.transform.position);
            _level.Player.transform.position = new Vector3(6, 0, 0);
            Input.mousePosition = _level.Bugs[0].transform.position;
            Engine.Run(0.04f);
            Press(KeyCode.Mouse0);
            Engine.Run(0.2f);

            // The implicit bool is false once the bug is destroyed, and exactly one exploded
            // remains is expected.
            Assert.False(_level.Bugs[0]);
            Assert.All(Pieces(Object.FindObjectsOfType<ExplodedBug>().Single()), FliesAwayFromThePlayer);

            // After pressing Alpha1, the next shot is expected to leave Bugs[1] alive and standing
            // at (8, 3, 0).
            Press(KeyCode.Alpha1);
            Input.mousePosition = _level.Bugs[1].transform.position;
            Engine.Run(0.04f);
            Press(KeyCode.Mouse0);
            Engine.Run(0.3f);

            Assert.True(_level.Bugs[1]);
            Assert.Equal(new Vector3(8, 3, 0), _level.Bugs[1].transform.position);
        }

        [Fact]
        public void AMissilePastItsRangeLeavesAnExplosionThatPushesBodiesWithinItsRadius()
        {
            // With the launcher picked up and the player back at the origin, the missile flies up
            // the y axis, while Bugs[1] at x 2 is expected inside the blast and Bugs[2] at x 6
            // outside it.
            Touch(_level.Launcher.transform.position);
            Touch(new Vector3(0, 0, 0));
            _level.Bugs[1].transform.position = new Vector3(2, 7, 0);
            _level.Bugs[2].transform.position = new Vector3(6, 7, 0);
            Input.mousePosition = new Vector3(0, 10, 0);
            Engine.Run(0.04f);
            Press(KeyCode.Mouse0);
            Engine.Run(1);

            // Exactly one explosion is expected, and it pushes Bugs[1] toward +x while Bugs[2]
            // keeps a speed of zero.
            Assert.Single(Object.FindObjectsOfType<Explosion>());
            Assert.True(_level.Bugs[1].gameObject.GetComponent<Rigidbody2D>().velocity.x > 0);
            Assert.Equal(0, _level.Bugs[2].gameObject.GetComponent<Rigidbody2D>().velocity.magnitude);
        }

        /// <summary>
        /// Keeps only the bodies whose direct parent is the remains and whose objects are active;
        /// when the result is empty, Assert.All passes.
        /// </summary>
        private static Rigidbody2D[] Pieces(Component remains)
        {
            return Object.FindObjectsOfType<Rigidbody2D>().Where(piece => piece.transform.parent == remains.transform).ToArray();
        }

        private void FliesAwayFromThePlayer(Rigidbody2D piece)
        {
            Vector3 away = piece.transform.position - _level.Player.transform.position;
            // The dot product of the velocity with the offset from the player is positive when the
            // piece moves away. For example, a piece at (1, 0) with the player at (0, 0) and a
            // velocity of (3, 1) gives 3 > 0; z is ignored.
            Assert.True(piece.velocity.x * away.x + piece.velocity.y * away.y > 0);
        }
    }
}
