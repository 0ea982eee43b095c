using Xamarin.Forms;

namespace TeldaNo.Classes
{
    /// <summary>A content page whose back button the page's own OnBackButtonPressed handles.</summary>
    public class CoolContentPage : ContentPage
    {
        /// <summary>
        /// A plain property without change notification. It defaults to false.
        /// </summary>
        public bool EnableBackButtonOverride { get; set; }
    }
}
