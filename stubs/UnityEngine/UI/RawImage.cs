// Stand-in for the Unity engine: a UI image; nothing is drawn.
namespace UnityEngine.UI
{
    /// <summary>
    /// Shows a texture in its RectTransform.
    /// </summary>
    public class RawImage : Behaviour
    {
        public Texture texture;

        /// <summary>
        /// Sizes the RectTransform's rect to the texture's pixels.
        /// </summary>
        public void SetNativeSize()
        {
            ((RectTransform)transform).rect = new Rect(0, 0, texture.width, texture.height);
        }
    }
}
