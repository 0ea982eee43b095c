/*
 * Popup whose constructor sets the title and message after InitializeComponent creates the labels.
 * Its close handler pops the top of the popup stack with animation.
 */
using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Xaml;

namespace TeldaNo.UI.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlertPopUp : PopupPage
    {
        public AlertPopUp(string title, string message)
        {
            InitializeComponent();
            TitleLbl.Text = title;
            MessageLbl.Text = message;
        }

        private async void Close_Clicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PopAsync(true);
        }
    }
}
