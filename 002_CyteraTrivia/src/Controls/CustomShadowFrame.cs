using Xamarin.Forms;

namespace CyteraTrivia.Controls
{
    /// <summary>
    /// Frame that the scoreboards draw their panels in.
    /// </summary>
    public class CustomShadowFrame : Frame
    {
    }
}
