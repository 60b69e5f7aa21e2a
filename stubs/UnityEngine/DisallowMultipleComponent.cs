// Stand-in for the Unity engine: an editor hint, with no effect here.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the editor from adding a script twice to one object.
    /// </summary>
    public sealed class DisallowMultipleComponent : Attribute
    {
    }
}
