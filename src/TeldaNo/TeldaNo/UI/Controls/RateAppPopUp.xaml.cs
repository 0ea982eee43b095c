/*
 * A prompt to rate the app: declining stores a never-show flag in the saved record and closes,
 * while accepting closes and opens the app's store listing by package name.
 */
using System;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeldaNo.UI.Controls {
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class RateAppPopUp : PopupPage {
        public RateAppPopUp () {
            InitializeComponent ();
        }

        async void btnNo_Clicked (object sender, EventArgs e) {
            TeldaNo.Classes.Applike appLike = DependencyService.Get<TeldaNo.Interfaces.ISQLite> ().GetAppLike ();
            // The update runs only when the flag is still unset, so a repeated decline skips the
            // database write.
            if (!appLike.IsNeverShow) {
                appLike.IsNeverShow = true;
                DependencyService.Get<TeldaNo.Interfaces.ISQLite> ().UpdateAppLike (appLike);
            }
            await PopupNavigation.Instance.PopAsync (true);
        }
        async void btnYes_Clicked (object sender, EventArgs e) {
            // Closing first means the popup is already gone when the user returns from the store.
            await PopupNavigation.Instance.PopAsync (true);
            await Launcher.OpenAsync (new Uri ("http://play.google.com/store/apps/details?id=" + AppInfo.PackageName));
        }
    }
}
