// Stand-in for the Unity engine: the base of scripts.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A script: the engine sends it Awake, Start, the updates and collisions, and runs its
    /// coroutines.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;
        [NonSerialized] private readonly List<Coroutine> _coroutines = new List<Coroutine>();

        /// <summary>
        /// Runs the routine up to its first yield before returning.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(routine);
            _coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            _coroutines.Remove(routine);
        }

        public void StopAllCoroutines()
        {
            _coroutines.Clear();
        }

        internal void ResumeCoroutines()
        {
            foreach (Coroutine coroutine in _coroutines.ToArray())
            {
                if (_coroutines.Contains(coroutine) && Time.time >= coroutine.resumeAt - 0.0001f)
                {
                    Step(coroutine);
                }
            }
        }

        private void Step(Coroutine coroutine)
        {
            if (coroutine.routine.MoveNext())
            {
                coroutine.resumeAt = Time.time + (coroutine.routine.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime);
            }
            else
            {
                _coroutines.Remove(coroutine);
            }
        }
    }
}
