/*
 * When spawned, flings each listed child rigidbody away from the player with one impulse whose
 * size falls off to zero at _explodingDistance.
 */
using UnityEngine;

using GARSALIX.TerrifyingTrip2.Game;

namespace GARSALIX.TerrifyingTrip2.BattleSystem
{
    public class ExplodedBug : MonoBehaviour
    {
        [SerializeField] float _fragmentationForce;
        [SerializeField] float _explodingDistance;
        [SerializeField] Rigidbody2D[] _childRigidbodyComponents;

        void Start() 
        {
            foreach(Rigidbody2D rb in _childRigidbodyComponents)
            {
                Vector2 force = rb.transform.position - GameManager.instance.PlayerTransform.position;
                float distance = Vector2.Distance(rb.transform.position, GameManager.instance.PlayerTransform.position);
                // The offset is not normalized, so its length also scales the push; e.g. distance
                // 2 and _explodingDistance 5 give offset × _fragmentationForce × 3, while pieces 5
                // or farther get none.
                rb.AddForce(force * _fragmentationForce * Mathf.Max(0, _explodingDistance - distance), ForceMode2D.Impulse);
            }
        }
    }
}
