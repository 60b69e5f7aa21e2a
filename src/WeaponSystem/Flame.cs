/*
 * A projectile that spins and grows as it flies. It starts at a random angle and at a scale
 * between 0.25 and 0.5, and the serialized rotation speed is replaced by a random value within ±
 * that speed. Every frame it adds rotation and scale on top of the base range check.
 */
using UnityEngine;

namespace GARSALIX.TerrifyingTrip2.WeaponSystem
{
    public class Flame : Projectile
    {
        [SerializeField] private float _scaleSpeed = default;
        [SerializeField] private float _rotationSpeed = default;

        protected override void Start()
        {
            base.Start();

            _rotationSpeed = Random.Range(-_rotationSpeed, _rotationSpeed);

            transform.Rotate(0, 0, Random.Range(0f, 360f));
            transform.localScale = Vector3.one * Random.Range(0.25f, 0.5f);
        }

        protected override void Update()
        {
            base.Update();

            transform.Rotate(0, 0, _rotationSpeed * Time.deltaTime);
            transform.localScale += Vector3.one * _scaleSpeed * Time.deltaTime;
        }
    }
}
