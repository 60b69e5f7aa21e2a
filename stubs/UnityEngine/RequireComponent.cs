// Stand-in for the Unity engine: an editor hint, with no effect here; the host adds each component.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Names a component that a script needs beside it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }
}
