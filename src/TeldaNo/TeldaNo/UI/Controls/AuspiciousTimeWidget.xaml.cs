using System;
using System.Collections.ObjectModel;
using TeldaNo.Classes;
using static TeldaNo.Classes.Globals;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeldaNo.UI.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AuspiciousTimeWidget : ContentView
    {
        public delegate void PanchangHandler(string date, Globals.PanchangHeadings panchangHeadings, string text, string subtext);

        public event PanchangHandler OnClickData;
        public string Date { get; set; }

        public Globals.PanchangHeadings PanchangHeadings { get; set; }

        /// <summary>
        /// Date and heading are stored before the XAML loads; later binds copy Date into every row,
        /// and taps report both.
        /// </summary>
        public AuspiciousTimeWidget(string date, Globals.PanchangHeadings panchangHeadings)
        {
            this.Date = date;
            this.PanchangHeadings = panchangHeadings;
            InitializeComponent();
        }

        /// <summary>
        /// Fills the list only for the AuspiciousTime heading; any other heading leaves it empty,
        /// because ItemsSource is cleared first.
        /// </summary>
        public void BindPanchang(ReligiousDateDetails religiousDateDetails, Globals.PanchangHeadings panchangHeadings)
        {
            // Cleared first so that rows from an earlier bind never remain after a bind with
            // another heading.
            listView.ItemsSource = null;
            if (panchangHeadings == Globals.PanchangHeadings.AuspiciousTime)
            {
                ObservableCollection<PanchangDetail> observableCollection = new ObservableCollection<PanchangDetail>();
                observableCollection.Clear();

                PanchangMainHeadingLbl.Text = "शुभ मुहूर्त समय";

                var abhijit = new PanchangDetail()
                {
                    DateInPattern = Date,
                    PanchagSubheading = "अभिजित मुहूर्त",
                    PanchangSubheadingDetail = religiousDateDetails.Abhijit
                };
                var vijayaMuhurata = new PanchangDetail()
                {
                    DateInPattern = Date,
                    PanchagSubheading = "विजय मुहूर्त",
                    PanchangSubheadingDetail = religiousDateDetails.ViajayaMuhurata
                };
                var godhuliMuhurata = new PanchangDetail()
                {
                    DateInPattern = Date,
                    PanchagSubheading = "गोधूलि मुहूर्त",
                    PanchangSubheadingDetail = religiousDateDetails.GodhuliMuhurata
                };
                var sayahnaSandhya = new PanchangDetail()
                {
                    DateInPattern = Date,
                    PanchagSubheading = "सायाह्न सन्ध्या",
                    PanchangSubheadingDetail = religiousDateDetails.SayahnaSandhya
                };
                var nishitaMuhurat = new PanchangDetail()
                {
                    DateInPattern = Date,
                    PanchagSubheading = "निशिता मुहूर्त",
                    PanchangSubheadingDetail = religiousDateDetails.NishitaMuhurta
                };
                var brahmaMuhurta = new PanchangDetail()
                {
                    DateInPattern = Date,
                    PanchagSubheading = "ब्रह्म मुहूर्त",
                    PanchangSubheadingDetail = religiousDateDetails.BrahmaMuhurta
                };

                var pratahSandhya = new PanchangDetail()
                {
                    DateInPattern = Date,
                    PanchagSubheading = "प्रातः सन्ध्या",
                    PanchangSubheadingDetail = religiousDateDetails.PratahSandhya
                };


                // Rows keep this fixed order. A null or empty time skips its row instead of
                // showing a blank entry.
                if (!string.IsNullOrEmpty(abhijit.PanchangSubheadingDetail))
                    observableCollection.Add(abhijit);
                if (!string.IsNullOrEmpty(vijayaMuhurata.PanchangSubheadingDetail))
                    observableCollection.Add(vijayaMuhurata);
                if (!string.IsNullOrEmpty(godhuliMuhurata.PanchangSubheadingDetail))
                    observableCollection.Add(godhuliMuhurata);
                if (!string.IsNullOrEmpty(sayahnaSandhya.PanchangSubheadingDetail))
                    observableCollection.Add(sayahnaSandhya);
                if (!string.IsNullOrEmpty(nishitaMuhurat.PanchangSubheadingDetail))
                    observableCollection.Add(nishitaMuhurat);
                if (!string.IsNullOrEmpty(brahmaMuhurta.PanchangSubheadingDetail))
                    observableCollection.Add(brahmaMuhurta);
                if (!string.IsNullOrEmpty(pratahSandhya.PanchangSubheadingDetail))
                    observableCollection.Add(pratahSandhya);

                listView.ItemsSource = observableCollection;
                // Each row counts as 45 units (35 plus 10). For example, 4 rows request 180, and
                // no rows request 0, which collapses the list.
                listView.HeightRequest = 35 * observableCollection.Count + 10 * observableCollection.Count;
            }
        }

        void TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
        {
            StackLayout stackLayout = (StackLayout)sender;
            // Sender must be a StackLayout. Its AutomationId and ClassId go out as text and
            // subtext, and nothing is raised when no handler is attached.
            OnClickData?.Invoke(Date, PanchangHeadings, stackLayout.AutomationId, stackLayout.ClassId);
        }
    }
}
