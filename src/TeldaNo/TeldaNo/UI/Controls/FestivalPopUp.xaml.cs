/*
 * Shows a popup with calendar details for one date. The constructor stores the date and festival
 * text, builds the XAML controls, then fills the labels from the first
 * Globals.GetReligiousDateDetails entry whose DateInPattern equals the date. The close button
 * removes the top popup with animation.
 */
using System;
using System.Linq;
using TeldaNo.Classes;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeldaNo.UI.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FestivalPopUp : PopupPage
    {
        public string Date { get; set; }
        public string Festival { get; set; }

        public FestivalPopUp(string date, string festival)
        {
            Date = date;
            Festival = festival;
            InitializeComponent();
            // Must follow InitializeComponent, since Bind writes to labels that only exist once
            // the XAML is loaded.
            Bind();
        }

        private void Bind()
        {
            // Date must equal an entry's DateInPattern exactly, as a case-sensitive string
            // comparison.
            var item = Globals.GetReligiousDateDetails.Where(x => x.DateInPattern == Date).FirstOrDefault();
            DatelLbl.Text = item.FullDate.Trim() + ", " + item.Var;
            MonthLbl.Text = item.Maah.Trim();
            TithiLbl.Text = item.Tithi.Trim();
            NakshatralLbl.Text = item.Nakshatra.Trim();
            // Festival text comes straight from the constructor argument, not from the looked-up
            // entry.
            FestivalLbl.Text = Festival.Trim();
        }

        async void Close_Clicked(System.Object sender, System.EventArgs e)
        {
            await PopupNavigation.Instance.PopAsync(true);
        }
    }
}
