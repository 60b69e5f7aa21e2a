// Stand-in for the Unity engine's text package: a text; nothing is drawn.
using UnityEngine;

namespace TMPro
{
    /// <summary>
    /// A UI text.
    /// </summary>
    public abstract class TMP_Text : Behaviour
    {
        public string text { get; set; }
    }
}
