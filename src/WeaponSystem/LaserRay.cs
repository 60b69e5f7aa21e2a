/*
 * A projectile whose X scale each frame equals the distance it has travelled from its start, so it
 * stretches while the base class still removes it past its range.
 */
using UnityEngine;

namespace GARSALIX.TerrifyingTrip2.WeaponSystem
{
    public class LaserRay : Projectile
    {
        protected override void Start()
        {
            base.Start();
        }

        protected override void Update()
        {
            base.Update();

            float distance = Vector3.Distance(_startPosition, transform.position);

            transform.localScale = new Vector3(distance, transform.localScale.y, transform.localScale.z);
        }
    }
}
