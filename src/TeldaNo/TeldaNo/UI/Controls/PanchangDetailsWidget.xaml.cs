/*
 * Shows one date's panchang entries as a list in a Xamarin.Forms view and reports taps on them.
 * The constructor stores the date and heading kind, and both travel with every tap event.
 * BindPanchang fills the list only for the PanchangDetails heading: it builds rows from a
 * religious date's fields, skips empty values and sizes the list to the row count. A tap on a
 * stack layout raises OnClickData with that layout's AutomationId and ClassId.
 */
using TeldaNo.Classes;
using static TeldaNo.Classes.Globals;
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeldaNo.UI.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PanchangDetailsWidget : ContentView
    {
        public string Date { get; set; }
        public PanchangHeadings PanchangHeadings { get; set; }
        /// <summary>
        /// Subscribers get the tapped layout's AutomationId as text and its ClassId as subtext.
        /// </summary>
        public delegate void PanchangHandler(string date, PanchangHeadings panchangHeadings, string text, string subtext);
        public event PanchangHandler OnClickData;
        public PanchangDetailsWidget(string date, PanchangHeadings panchangHeadings)
        {
            Date = date; PanchangHeadings = panchangHeadings;
            InitializeComponent();
        }


        /// <summary>
        /// The heading argument decides whether rows are built, not the PanchangHeadings property
        /// set in the constructor.
        /// </summary>
        public void BindPanchang(ReligiousDateDetails religiousDateDetails, PanchangHeadings panchangHeadings)
        {
            // Reset first so that any other heading leaves the list empty instead of showing
            // earlier rows.
            listView.ItemsSource = null;
            if (panchangHeadings == TeldaNo.Classes.Globals.PanchangHeadings.PanchangDetails)
            {
                ObservableCollection<PanchangDetail> panchangDetails = new ObservableCollection<PanchangDetail>();
                panchangDetails.Clear();
                PanchangMainHeadingLbl.Text = religiousDateDetails.FullDate + " का पंचांग";
                var Tithi = new PanchangDetail { PanchagSubheading = "तिथि", PanchangSubheadingDetail = religiousDateDetails.Tithi };
                var Paksha = new PanchangDetail { PanchagSubheading = "पक्ष", PanchangSubheadingDetail = religiousDateDetails.Paksha };
                var Nakshatra = new PanchangDetail { PanchagSubheading = "नक्षत्र", PanchangSubheadingDetail = religiousDateDetails.Nakshatra };
                var Firstkaran = new PanchangDetail { PanchagSubheading = "प्रथम करण", PanchangSubheadingDetail = religiousDateDetails.Firstkaran };
                var SecondKaran = new PanchangDetail { PanchagSubheading = "द्वितीय करण", PanchangSubheadingDetail = religiousDateDetails.SecondKaran };
                var Yoga = new PanchangDetail { PanchagSubheading = "योग", PanchangSubheadingDetail = religiousDateDetails.Yoga };
                var Var = new PanchangDetail { PanchagSubheading = "वार", PanchangSubheadingDetail = religiousDateDetails.Var };
                // Rows keep this fixed order and each is added only if its value is non-null and
                // non-empty; with SecondKaran empty, six rows remain.
                if (!string.IsNullOrEmpty(Tithi.PanchangSubheadingDetail))
                    panchangDetails.Add(Tithi);
                if (!string.IsNullOrEmpty(Paksha.PanchangSubheadingDetail))
                    panchangDetails.Add(Paksha);
                if (!string.IsNullOrEmpty(Nakshatra.PanchangSubheadingDetail))
                    panchangDetails.Add(Nakshatra);
                if (!string.IsNullOrEmpty(Firstkaran.PanchangSubheadingDetail))
                    panchangDetails.Add(Firstkaran);
                if (!string.IsNullOrEmpty(SecondKaran.PanchangSubheadingDetail))
                    panchangDetails.Add(SecondKaran);
                if (!string.IsNullOrEmpty(Yoga.PanchangSubheadingDetail))
                    panchangDetails.Add(Yoga);
                if (!string.IsNullOrEmpty(Var.PanchangSubheadingDetail))
                    panchangDetails.Add(Var);

                listView.ItemsSource = panchangDetails;
                // Each row takes 45 units (35 + 10), so seven rows give 315 and no rows give 0.
                listView.HeightRequest = (35 * panchangDetails.Count) + (10 * panchangDetails.Count);
            }
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Expects to be attached to a StackLayout; any other sender makes this cast throw
            // InvalidCastException.
            StackLayout PanchangDetailsStackLayout = (StackLayout)sender;
            // Without a subscriber the tap does nothing.
            if (OnClickData != null)
            {
                OnClickData(Date, PanchangHeadings, PanchangDetailsStackLayout.AutomationId, PanchangDetailsStackLayout.ClassId);
            }
        }
    }
}
