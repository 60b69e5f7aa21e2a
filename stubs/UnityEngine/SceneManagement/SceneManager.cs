// Stand-in for the Unity engine: scene loads, which print the index and clear the scene.
using System;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Holds the active scene; a load prints its index and clears the scene's objects at the end
    /// of the frame, or at once between frames.
    /// </summary>
    public static class SceneManager
    {
        private static Scene _activeScene;

        public static Scene GetActiveScene() => _activeScene;

        public static void LoadScene(int sceneBuildIndex)
        {
            Console.WriteLine($"scene: {sceneBuildIndex} loaded");
            _activeScene.buildIndex = sceneBuildIndex;
            Engine.Clear();
        }
    }
}
