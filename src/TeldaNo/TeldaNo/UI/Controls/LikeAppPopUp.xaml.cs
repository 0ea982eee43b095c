/*
 * Asks the user whether they like the app. Each of the three buttons first resets the stored like
 * counter, then closes this popup. "No" and "Yes" go on to open the feedback page or the rating
 * popup, which replaces this one because the pop runs first.
 */
using System;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TeldaNo.Classes;
using TeldaNo.Interfaces;

namespace TeldaNo.UI.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LikeAppPopUp : Rg.Plugins.Popup.Pages.PopupPage
    {
        public LikeAppPopUp()
        {
            InitializeComponent();
        }
        async void btnNo_Clicked(object sender, EventArgs e)
        {
            UpdateLikeCount();
            await PopupNavigation.Instance.PopAsync();
            await PopupNavigation.Instance.PushAsync(new UI.Views.SendFeedback());
        }

        async void btnYes_Clicked(object sender, EventArgs e)
        {
            UpdateLikeCount();
            await PopupNavigation.Instance.PopAsync();
            await PopupNavigation.Instance.PushAsync(new RateAppPopUp());
        }

        async void btnCantDecide_Clicked(object sender, EventArgs e)
        {
            UpdateLikeCount();
            await PopupNavigation.Instance.PopAsync();
        }

        /// <summary>
        /// Reads the like record through the ISQLite dependency service and writes LikeCount back
        /// as zero only when IsNeverShow is false. A never-show record stays untouched.
        /// </summary>
        private void UpdateLikeCount()
        {
            Applike appLike = DependencyService.Get<ISQLite>().GetAppLike();
            if (!appLike.IsNeverShow)
            {
                appLike.LikeCount = 0;
                DependencyService.Get<ISQLite>().UpdateAppLike(appLike);
            }
        }
    }
}
