using GARSALIX.TerrifyingTrip2.Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GARSALIX.TerrifyingTrip2.Tests
{
    /// <summary>
    /// Each test plays the example's level, built afresh, on the stand-in engine, whose state is
    /// static: tests run one at a time.
    /// </summary>
    public abstract class LevelTest
    {
        protected readonly Level _level = Level.Build();

        protected static void Press(KeyCode key)
        {
            Input.SetKey(key, true);
            Engine.Run(Time.deltaTime);
            Input.SetKey(key, false);
            Engine.Run(Time.deltaTime);
        }

        /// <summary>
        /// Puts the player at position for two frames, so that it touches what stands there.
        /// </summary>
        protected void Touch(Vector3 position)
        {
            _level.Player.transform.position = position;
            Engine.Run(2 * Time.deltaTime);
        }
    }
}
