/*
 * Shows the fast-and-festival and yoga entries for one date and reports taps on them. The
 * constructor stores the date and heading that each tap event later carries. BindPanchang fills
 * the list only when it is passed the FastAndFestivals heading. The tap handler raises OnClickData
 * with the tapped layout's AutomationId and ClassId.
 */
using System;
using System.Collections.ObjectModel;
using TeldaNo.Classes;
using static TeldaNo.Classes.Globals;
using TeldaNo.UI.Controls;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeldaNo.UI.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FastAndFestivalsWidget : ContentView
    {
        public string Date { get; set; }

        public PanchangHeadings PanchangHeadings { get; set; }

        public FastAndFestivalsWidget(string date, PanchangHeadings panchangHeadings)
        {
            Date = date;
            PanchangHeadings = panchangHeadings;
            InitializeComponent();
        }

        public void BindPanchang(ReligiousDateDetails religiousDateDetails, PanchangHeadings panchangHeadings)
        {
            // Cleared first, so a call with any other heading leaves the list empty.
            listView.ItemsSource = null;

            if (panchangHeadings == PanchangHeadings.FastAndFestivals)
            {
                var panchangData = new ObservableCollection<PanchangDetail>();
                panchangData.Clear();
                PanchangMainHeadingLbl.Text = "व्रत - त्यौहार - योग";
                var festivals = new PanchangDetail
                {
                    PanchagSubheading = "व्रत - त्यौहार",
                    PanchangSubheadingDetail = religiousDateDetails.FestivalName,
                };

                var yog = new PanchangDetail
                {
                    PanchagSubheading = "योग",
                    PanchangSubheadingDetail = religiousDateDetails.Yoga,
                };


                // An entry whose detail is null or empty is left out, so the list holds zero to
                // two rows.
                if (!string.IsNullOrEmpty(festivals.PanchangSubheadingDetail))
                {
                    panchangData.Add(festivals);
                }

                if (!string.IsNullOrEmpty(yog.PanchangSubheadingDetail))
                {
                    panchangData.Add(yog);
                }

                listView.ItemsSource = panchangData;
                // Each row gets 45 units of height: two entries give 90, and none gives 0.
                listView.HeightRequest = (35 * panchangData.Count) + (10 * panchangData.Count);

            }
        }

        public delegate void PanchangHandler(string date, PanchangHeadings panchangHeadings, string text, string subtext);

        public event PanchangHandler OnClickData;

        void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // The sender must be a StackLayout, or the cast throws InvalidCastException.
            var tappedStackLayout = (StackLayout)sender;
            if (OnClickData != null)
            {
                // AutomationId and ClassId are passed as the text and subtext arguments.
                OnClickData(Date, PanchangHeadings, tappedStackLayout.AutomationId, tappedStackLayout.ClassId);
            }
        }
    }
}
