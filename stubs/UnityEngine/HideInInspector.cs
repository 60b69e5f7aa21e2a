// Stand-in for the Unity engine: an editor hint, with no effect here.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Hides a member from the editor.
    /// </summary>
    public sealed class HideInInspector : Attribute
    {
    }
}
