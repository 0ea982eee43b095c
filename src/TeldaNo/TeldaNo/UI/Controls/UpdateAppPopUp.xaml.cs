/*
 * Shows a popup that asks the user to update the app. Both buttons close it first; the update
 * button then opens the Google Play listing for the running app's package name.
 */
using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeldaNo.UI.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpdateAppPopUp : PopupPage
    {
        public UpdateAppPopUp()
        {
            InitializeComponent();
        }

        private async void btnLater_Clicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PopAsync(true);
        }
        private async void btnUpdate_Clicked(object sender, EventArgs e)
        { 
            // The popup is removed before the store opens, so it is gone when the user comes back
            // to the app.
            await PopupNavigation.Instance.PopAsync(true);
            // The package name is read at runtime, so each build opens its own listing.
            await Launcher.OpenAsync("http://play.google.com/store/apps/details?id=" + AppInfo.PackageName);

        }
    }
}
