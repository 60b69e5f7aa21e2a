/*
 * Base for everything a weapon fires. It records where it started and destroys itself on its first
 * collision or once it is farther from the start than Distance. Both paths go through the virtual
 * Destroy, so subclasses can change what happens on removal. Weapon sets Damage and Distance right
 * after instantiating it and then pushes it with an impulse.
 */
using GARSALIX.TerrifyingTrip2.BattleSystem;
using UnityEngine;

namespace GARSALIX.TerrifyingTrip2.WeaponSystem
{
    [RequireComponent(typeof(Rigidbody2D))]
    [DisallowMultipleComponent]
    public class Projectile : MonoBehaviour, IDamaging
    {
        protected Vector3 _startPosition;

        [field: SerializeField] public Rigidbody2D RigidbodyComponent { get; private set; } = null;

        [HideInInspector] public float Damage { get; set; } = 0f;
        [HideInInspector] public float Distance { get; set; } = 0f;
        [field: SerializeField] public bool IsExploding { get; set; } = false;
        [field: SerializeField] public bool IsSlicing { get; set; } = false;

        
        protected virtual void Start()
        {
            _startPosition = transform.position;
        }
        
        protected virtual void Update()
        {
            CheckDistance();
        }

        private void CheckDistance()
        {
            // If Distance is left at 0, any movement away from the start exceeds it.
            if (Vector3.Distance(_startPosition, transform.position) > Distance)
            {
                Destroy(gameObject);
            }
        }

        private void OnCollisionEnter2D(Collision2D collision)
        {
            Destroy(gameObject);
        }
        
        protected virtual void Destroy(GameObject gameObject)
        {
            Object.Destroy(gameObject);
        }
    }
}
