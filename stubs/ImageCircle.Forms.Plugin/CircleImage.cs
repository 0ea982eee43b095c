// Stand-in for Xam.Plugins.Forms.ImageCircle (not served here): the round image view is a plain image.
namespace ImageCircle.Forms.Plugin.Abstractions
{
    /// <summary>
    /// Unlike the plugin, this stub clips nothing round.
    /// </summary>
    public class CircleImage : Xamarin.Forms.Image
    {
    }
}
