using UnityEngine;

namespace GARSALIX.TerrifyingTrip2.BattleSystem
{
    /// <summary>
    /// Enemy that projectiles damage; at zero health it is replaced where it stands by exploded or
    /// sliced remains, as the killing hit's flags choose, or by nothing.
    /// </summary>
    [DisallowMultipleComponent]
    public class Bug : MonoBehaviour
    {
        [SerializeField] private float _health = default;
        [SerializeField] private ExplodedBug _explodedBugPrefab = null;
        [SerializeField] private SlicedBug _slicedBugPrefab = null;

        /// <summary>
        /// Only hits that carry damage count, and only while alive, so several hits in one step
        /// leave remains once.
        /// </summary>
        private void OnCollisionEnter2D(Collision2D collision)
        {
            if (_health <= 0 || collision.gameObject.GetComponent<IDamaging>() is not IDamaging damaging)
            {
                return;
            }

            _health -= damaging.Damage;

            if (_health > 0)
            {
                return;
            }

            if (damaging.IsExploding)
            {
                Instantiate(_explodedBugPrefab, transform.position, transform.rotation);
            }
            else if (damaging.IsSlicing)
            {
                Instantiate(_slicedBugPrefab, transform.position, transform.rotation);
            }

            Destroy(gameObject);
        }
    }
}
