// Stand-in for the Unity engine: a running coroutine.
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// A routine that a script runs across frames, and when it next resumes.
    /// </summary>
    public class Coroutine
    {
        internal readonly IEnumerator routine;
        internal float resumeAt;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }
    }
}
