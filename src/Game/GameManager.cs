using UnityEngine;
using GARSALIX.TerrifyingTrip2.Hud;

namespace GARSALIX.TerrifyingTrip2.Game
{
    /// <summary>
    /// Scene-wide access point; instance is whichever GameManager woke last, so a scene should hold
    /// one.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        public static GameManager instance = null;

        public HudManager HudManager;

        public Transform CursorTransform;
        public Transform PlayerTransform;

        private void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// The cursor follows the mouse, so held weapons aim and fire at it.
        /// </summary>
        private void Update()
        {
            CursorTransform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
    }
}
