using Xamarin.Forms;

namespace TeldaNo.Classes
{
    /// <summary>The place where the ad banner shows.</summary>
    public class AdBanner1 : View
    {
    }
}
