// Stand-in for the Unity engine's text package: a text on the canvas.
namespace TMPro
{
    /// <summary>
    /// A text on the canvas.
    /// </summary>
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
