// Stand-in for the Unity engine: an editor hint, with no effect here.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A heading above fields in the editor.
    /// </summary>
    public sealed class Header : Attribute
    {
        public Header(string header)
        {
        }
    }
}
