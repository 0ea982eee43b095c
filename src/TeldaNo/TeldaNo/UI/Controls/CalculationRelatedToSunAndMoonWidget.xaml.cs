/*
 * Shows one panchang section as a list of label and value rows built from a ReligiousDateDetails
 * object, and passes taps on those rows to listeners. The constructor stores a date and a heading.
 * BindPanchang builds the rows and sets the list height. The tap handler raises OnClickData with
 * the stored date and heading plus two identifiers read from the tapped layout. The heading passed
 * to BindPanchang is separate from the one stored at construction.
 */
using TeldaNo.Classes;
using System;
using static TeldaNo.Classes.Globals;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.ObjectModel;

namespace TeldaNo.UI.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CalculationRelatedToSunAndMoonWidget : ContentView
    {
        public string Date { get; set; }
        public PanchangHeadings  PanchangHeadings { get; set; }
        /// <summary>
        /// Signature for tap listeners; text and subtext receive the tapped layout's AutomationId
        /// and ClassId.
        /// </summary>
        public delegate void PanchangHandler(string date, PanchangHeadings panchangHeadings, string text, string subtext);
        public event PanchangHandler OnClickData;
        /// <summary>
        /// The date and heading given here are what every OnClickData event reports, whatever
        /// BindPanchang later receives.
        /// </summary>
        public CalculationRelatedToSunAndMoonWidget(string date, PanchangHeadings panchangHeadings)
        {
            Date = date;
            PanchangHeadings = panchangHeadings;
            InitializeComponent();
        }

        /// <summary>
        /// Builds rows only for the sun and moon heading; for any other heading the list is left
        /// with no items source.
        /// </summary>
        public void BindPanchang(ReligiousDateDetails religiousDateDetails, PanchangHeadings panchangHeadings)
        {
            // Detaching first means a call with a different heading ends with an empty list rather
            // than rows left from an earlier call.
            listView.ItemsSource = null;
            if (panchangHeadings == PanchangHeadings.CalculationRelatedToSunAndMoon)
            {
                // A new collection is made on each call, so rows from an earlier bind are never
                // reused.
                ObservableCollection<PanchangDetail> panchangDetails = new ObservableCollection<PanchangDetail>();
                panchangDetails.Clear();
                PanchangMainHeadingLbl.Text = "सूर्य व चन्द्र से संबंधित गणनाएँ";
                // Each row pairs a fixed Hindi label with one field of the details, and rows are
                // added in this fixed order.
                PanchangDetail suryodaya = new PanchangDetail() {PanchagSubheading="सूर्योदय",PanchangSubheadingDetail= religiousDateDetails.Suryodaya };
                PanchangDetail suryast = new PanchangDetail() { PanchagSubheading = "सूर्यास्त", PanchangSubheadingDetail = religiousDateDetails.Suryast };
                PanchangDetail chandrodaya = new PanchangDetail() { PanchagSubheading = "चन्द्रोदय", PanchangSubheadingDetail = religiousDateDetails.Chandrodaya };
                PanchangDetail chandrast = new PanchangDetail() { PanchagSubheading = "चन्द्रास्त", PanchangSubheadingDetail = religiousDateDetails.Chandrast };
                PanchangDetail suryaRashi = new PanchangDetail() { PanchagSubheading = "सूर्य राशि", PanchangSubheadingDetail = religiousDateDetails.SunSign };
                PanchangDetail chandraRashi = new PanchangDetail() { PanchagSubheading = "चन्द्र राशि", PanchangSubheadingDetail = religiousDateDetails.MoonSign };
                PanchangDetail ayan = new PanchangDetail() { PanchagSubheading = "अयन", PanchangSubheadingDetail = religiousDateDetails.Ayan };
                PanchangDetail hinduMas = new PanchangDetail() { PanchagSubheading = "हिन्दू मास", PanchangSubheadingDetail = religiousDateDetails.Maah };
                PanchangDetail ritu = new PanchangDetail() { PanchagSubheading = "ऋतु", PanchangSubheadingDetail = religiousDateDetails.Ritu };
                PanchangDetail dinMan = new PanchangDetail() { PanchagSubheading = "दिनमान", PanchangSubheadingDetail = religiousDateDetails.Dinamana };
                PanchangDetail ratriMan = new PanchangDetail() { PanchagSubheading = "रात्रिमान", PanchangSubheadingDetail = religiousDateDetails.Ratrimana };
                // Rows whose value is null or empty are skipped, so missing data shows no label at
                // all; for example, if only the sunrise and sunset fields are set, the list has 2
                // rows.
                if (!string.IsNullOrEmpty(suryodaya.PanchangSubheadingDetail))
                {
                    panchangDetails.Add(suryodaya);
                }
                if (!string.IsNullOrEmpty(suryast.PanchangSubheadingDetail))
                {
                    panchangDetails.Add(suryast);
                }
                if (!string.IsNullOrEmpty(chandrodaya.PanchangSubheadingDetail))
                {
                    panchangDetails.Add(chandrodaya);
                }
                if (!string.IsNullOrEmpty(chandrast.PanchangSubheadingDetail))
                {
                    panchangDetails.Add(chandrast);
                }
                if (!string.IsNullOrEmpty(suryaRashi.PanchangSubheadingDetail))
                {
                    panchangDetails.Add(suryaRashi);
                }
                if (!string.IsNullOrEmpty(chandraRashi.PanchangSubheadingDetail))
                {
                    panchangDetails.Add(chandraRashi);
                }
                if (!string.IsNullOrEmpty(ayan.PanchangSubheadingDetail))
                {
                    panchangDetails.Add(ayan);
                }
                if (!string.IsNullOrEmpty(hinduMas.PanchangSubheadingDetail))
                {
                    panchangDetails.Add(hinduMas);
                }
                if (!string.IsNullOrEmpty(ritu.PanchangSubheadingDetail))
                {
                    panchangDetails.Add(ritu);
                }
                if (!string.IsNullOrEmpty(dinMan.PanchangSubheadingDetail))
                {
                    panchangDetails.Add(dinMan);
                }
                if (!string.IsNullOrEmpty(ratriMan.PanchangSubheadingDetail))
                {
                    panchangDetails.Add(ratriMan);
                }
                // The list is bound only after all rows have been added.
                listView.ItemsSource = panchangDetails;
                // Height is 45 units per row (35 plus 10): 11 rows give 495, and 0 rows give 0.
                listView.HeightRequest = ((panchangDetails.Count * 35) + (panchangDetails.Count * 10));
            }
        }

        /// <summary>
        /// Expects the sender to be a StackLayout; any other sender makes the cast throw
        /// InvalidCastException.
        /// </summary>
        void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            var stackLayout = (StackLayout)sender;
            // With no subscribers, the null-conditional call makes the tap do nothing.
            OnClickData?.Invoke(Date, PanchangHeadings, stackLayout.AutomationId, stackLayout.ClassId);
        }
    }
}
