// Stand-in for the Unity engine: the transform of a UI object.
namespace UnityEngine
{
    /// <summary>
    /// A UI object's transform, with the rect that its image fills.
    /// </summary>
    public class RectTransform : Transform
    {
        public Rect rect { get; internal set; }
    }
}
