// Stand-in for the Unity engine: an orthographic camera, one screen unit a world unit.
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Maps world points to screen points and back: a screen point is the world point less the
    /// camera's position.
    /// </summary>
    public class Camera : Behaviour
    {
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault();

        public Vector3 WorldToScreenPoint(Vector3 position) => position - transform.position;

        public Vector3 ScreenToWorldPoint(Vector3 position) => position + transform.position;
    }
}
