/*
 * Shows one festival as a card: Bind fills the labels from the given date details and stores the
 * date pattern and festival name as ids, and a tap reads those ids from the tapped Frame and
 * passes them to OnClickData subscribers, so Bind must run before taps carry data.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TeldaNo.Classes;

namespace TeldaNo.UI.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FestivalsWidget : ContentView
    {
        public event PanchangHandler OnClickData;
        public string Date { get; set; }

        public string FestivalName { get; set; }

        public FestivalsWidget(string date, string festivalName)
        {
            Date = date;
            FestivalName = festivalName;
            InitializeComponent();


        }

        public void Bind(ReligiousDateDetails religiousDateDetails, string festival, string festivalImage)
        {

            // Only this one trimmed weekday value is replaced; any other weekday is shown as
            // given, untrimmed.
            string day = religiousDateDetails.Var.Trim() == "बृहस्पतिवार" ? "गुरुवार" : religiousDateDetails.Var;

            festivallbl.Text = festival.Trim();
            dateTimeLbl.Text = religiousDateDetails.FullDate.Trim() + ", " + day;
            detailsLbl.Text = religiousDateDetails.Maah.Trim() + ", " + religiousDateDetails.Tithi;
            nakshtraLbl.Text = religiousDateDetails.Nakshatra.Trim();
            GridMain.ClassId = religiousDateDetails.DateInPattern;
            // This uses the constructor's FestivalName, not Bind's festival argument.
            GridMain.AutomationId = FestivalName;

            // A null image path falls back to an empty string.
            FestivalImage.Source = ImageSource.FromFile(festivalImage ?? "");
        }

        void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            var frame = (Frame)sender;
            // With no subscribers the tap is ignored.
            if (OnClickData != null)
            {
                OnClickData(frame.ClassId, frame.AutomationId);
            }
        }
        public delegate void PanchangHandler(string date, string festival);
    }
}
