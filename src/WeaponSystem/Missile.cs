using UnityEngine;

namespace GARSALIX.TerrifyingTrip2.WeaponSystem
{
    /// <summary>
    /// Projectile that leaves an explosion wherever it is destroyed, whether by hitting something
    /// or by reaching its range.
    /// </summary>
    public class Missile : Projectile
    {
        [SerializeField] private float _explosionPower = default;
        [SerializeField] private float _explosionRadius = default;
        [SerializeField] private Explosion _explosionPrefab = default;

        protected override void Destroy(GameObject gameObject)
        {
            // Destroying waits for the end of the frame, so a hit and the range check, or several
            // hits in one step, can each get here; only the first one explodes.
            if (!enabled)
            {
                return;
            }

            enabled = false;
            Explosion explosion = Instantiate(_explosionPrefab, transform.position, Quaternion.identity);

            // Power and radius are set right after spawning, before the explosion's own Start runs
            // on the next frame.
            explosion.Power = _explosionPower;
            explosion.Radius = _explosionRadius;

            Object.Destroy(gameObject);
        }
    }
}
