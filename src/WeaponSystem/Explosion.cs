using UnityEngine;

namespace GARSALIX.TerrifyingTrip2.WeaponSystem
{
    /// <summary>
    /// Pushes every body within Radius straight away from itself once, on spawn, with an impulse
    /// that grows with Power and fades to zero at Radius.
    /// </summary>
    public class Explosion : MonoBehaviour
    {
        public float Power;
        public float Radius;

        private void Start()
        {
            foreach (Rigidbody2D rb in FindObjectsOfType<Rigidbody2D>())
            {
                Vector2 offset = rb.transform.position - transform.position;
                rb.AddForce(offset * Power * Mathf.Max(0, Radius - offset.magnitude), ForceMode2D.Impulse);
            }
        }
    }
}
