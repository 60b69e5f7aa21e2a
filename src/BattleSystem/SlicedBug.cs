/*
 * When spawned, pushes each listed child rigidbody away from the player with a single impulse,
 * with no distance falloff.
 */
using UnityEngine;

using GARSALIX.TerrifyingTrip2.Game;

namespace GARSALIX.TerrifyingTrip2.BattleSystem
{
    public class SlicedBug : MonoBehaviour
    {
        [SerializeField] float _fragmentationForce;
        [SerializeField] Rigidbody2D[] _childRigidbodyComponents;

        void Start()
        {
            foreach (Rigidbody2D rb in _childRigidbodyComponents)
            {
                Vector2 force = rb.transform.position - GameManager.instance.PlayerTransform.position;
                // The offset is not normalized, so pieces farther from the player are pushed
                // harder.
                rb.AddForce(force * _fragmentationForce, ForceMode2D.Impulse);
            }
        }
    }
}
