// Stand-in for the Unity engine: marks a field that the scene sets and Instantiate copies.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A private field that is saved with the scene and copied by Instantiate.
    /// </summary>
    public sealed class SerializeField : Attribute
    {
    }
}
