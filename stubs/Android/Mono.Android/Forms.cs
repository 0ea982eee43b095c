// Stand-in for Xamarin.Forms.Platform.Android (not served here): Forms.Init and FormsAppCompatActivity.
using Android.App;
using Android.Content;
using Android.OS;

namespace Xamarin.Forms
{
    public static class Forms
    {
        /// <summary>
        /// Only sets Device.RuntimePlatform, unlike Xamarin.Forms, whose Init also sets up its
        /// Android platform services.
        /// </summary>
        public static void Init(Context activity, Bundle bundle)
        {
            Device.RuntimePlatform = Device.Android;
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : Activity
    {
        protected void LoadApplication(Application application)
        {
            Application.Current = application;
            application.SendStart();
        }
    }
}
