// Stand-in for Xamarin.FFImageLoading.Forms (not served here): the cached image view is a plain image.
namespace FFImageLoading.Forms
{
    public class CachedImage : Xamarin.Forms.Image
    {
    }
}
