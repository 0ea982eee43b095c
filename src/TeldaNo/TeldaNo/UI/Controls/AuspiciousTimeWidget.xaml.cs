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

        public AuspiciousTimeWidget(string date, Globals.PanchangHeadings panchangHeadings)
        {
            this.Date = date;
            this.PanchangHeadings = panchangHeadings;
            InitializeComponent();
        }

        public void BindPanchang(ReligiousDateDetails religiousDateDetails, Globals.PanchangHeadings panchangHeadings)
        {
            listView.ItemsSource = null;
            if (panchangHeadings == Globals.PanchangHeadings.AuspiciousTime)
            {
                ObservableCollection<PanchangDetail> observableCollection = new ObservableCollection<PanchangDetail>();
                observableCollection.Clear();

                PanchangMainHeadingLbl.Text = ("शुभ मुहूर्त समय");

                var _tempabhijeet = new PanchangDetail()
                {
                    DateInPattern = Date,
                    PanchagSubheading = "अभिजित मुहूर्त",
                    PanchangSubheadingDetail = religiousDateDetails.Abhijit
                };
                var _tempVijayaMuhurata = new PanchangDetail()
                {
                    DateInPattern = Date,
                    PanchagSubheading = "विजय मुहूर्त",
                    PanchangSubheadingDetail = religiousDateDetails.ViajayaMuhurata
                };
                var _tempGodhuliMuhurata = new PanchangDetail()
                {
                    DateInPattern = Date,
                    PanchagSubheading = "गोधूलि मुहूर्त",
                    PanchangSubheadingDetail = religiousDateDetails.GodhuliMuhurata
                };
                var _tempSayahnaSandhya = new PanchangDetail()
                {
                    DateInPattern = Date,
                    PanchagSubheading = "सायाह्न सन्ध्या",
                    PanchangSubheadingDetail = religiousDateDetails.SayahnaSandhya
                };
                var _tempNishitaMuhurat = new PanchangDetail()
                {
                    DateInPattern = Date,
                    PanchagSubheading = "निशिता मुहूर्त",
                    PanchangSubheadingDetail = religiousDateDetails.NishitaMuhurta
                };
                var _tempBrahmaMuhurta = new PanchangDetail()
                {
                    DateInPattern = Date,
                    PanchagSubheading = "ब्रह्म मुहूर्त",
                    PanchangSubheadingDetail = religiousDateDetails.BrahmaMuhurta
                };

                var _tempPratahSandhya = new PanchangDetail()
                {
                    DateInPattern = Date,
                    PanchagSubheading = "प्रातः सन्ध्या",
                    PanchangSubheadingDetail = religiousDateDetails.PratahSandhya
                };


                if (!string.IsNullOrEmpty(_tempabhijeet.PanchangSubheadingDetail))
                    observableCollection.Add(_tempabhijeet);
                if (!string.IsNullOrEmpty(_tempVijayaMuhurata.PanchangSubheadingDetail))
                    observableCollection.Add(_tempVijayaMuhurata);
                if (!string.IsNullOrEmpty(_tempGodhuliMuhurata.PanchangSubheadingDetail))
                    observableCollection.Add(_tempGodhuliMuhurata);
                if (!string.IsNullOrEmpty(_tempSayahnaSandhya.PanchangSubheadingDetail))
                    observableCollection.Add(_tempSayahnaSandhya);
                if (!string.IsNullOrEmpty(_tempNishitaMuhurat.PanchangSubheadingDetail))
                    observableCollection.Add(_tempNishitaMuhurat);
                if (!string.IsNullOrEmpty(_tempBrahmaMuhurta.PanchangSubheadingDetail))
                    observableCollection.Add(_tempBrahmaMuhurta);
                if (!string.IsNullOrEmpty(_tempPratahSandhya.PanchangSubheadingDetail))
                    observableCollection.Add(_tempPratahSandhya);

                listView.ItemsSource = observableCollection;
                listView.HeightRequest = 35 * observableCollection.Count + 10 * observableCollection.Count;
            }
        }

        void TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
        {
            StackLayout stackLayout = (StackLayout)sender;
            OnClickData?.Invoke(Date, PanchangHeadings, stackLayout.AutomationId, stackLayout.ClassId);
        }
    }
}
