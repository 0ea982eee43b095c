/*
 * Serves as the launcher activity. It stores itself in Current for AndroidMethods, then starts
 * Xamarin.Forms and loads the shared App.
 */
using Android.App;
using Android.OS;

namespace TeldaNo.Droid
{
    [Activity(Label = "Obralin पंचांग", Icon = "@mipmap/icon", MainLauncher = true)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        /// <summary>The running activity, which AndroidMethods closes.</summary>
        internal static MainActivity Current;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Current = this;

            // Forms.Init must run before LoadApplication builds any Xamarin.Forms page.
            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
            LoadApplication(new App());
        }
    }
}
