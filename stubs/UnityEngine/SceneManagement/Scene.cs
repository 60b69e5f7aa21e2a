// Stand-in for the Unity engine: a scene, known by its build index.
namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// A scene by its index in the build.
    /// </summary>
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }
}
