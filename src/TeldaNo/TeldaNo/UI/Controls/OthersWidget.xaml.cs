using TeldaNo.Classes;
using static TeldaNo.Classes.Globals;
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeldaNo.UI.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OthersWidget : ContentView
    {
        public string Date { get; set; }
        public event PanchangHandler OnClickData;
        public PanchangHeadings PanchangHeadings { get; set; }

        public OthersWidget(string date, PanchangHeadings panchangHeadings)
        {
            Date = date;
            PanchangHeadings = panchangHeadings;
            InitializeComponent();
        }

        public void BindPanchang(ReligiousDateDetails religiousDateDetails, PanchangHeadings panchangHeadings)
        {
            listView.ItemsSource = null;

            if (panchangHeadings == PanchangHeadings.Others)
            {
                ObservableCollection<PanchangDetail> panchangData = new ObservableCollection<PanchangDetail>();
                panchangData.Clear();
                PanchangMainHeadingLbl.Text = "अन्य";

                PanchangDetail PanchangDetail1 = new PanchangDetail();

                PanchangDetail1.PanchagSubheading = "आनन्दादि योग";
                PanchangDetail1.PanchangSubheadingDetail = religiousDateDetails.AnandadiYoga;

                PanchangDetail PanchangDetail2 = new PanchangDetail();

                PanchangDetail2.PanchagSubheading = "होमाहुति";
                PanchangDetail2.PanchangSubheadingDetail = religiousDateDetails.Homahuti;

                PanchangDetail PanchangDetail3 = new PanchangDetail();

                PanchangDetail3.PanchagSubheading = "दिशा शूल";
                PanchangDetail3.PanchangSubheadingDetail = religiousDateDetails.DishaShool;

                PanchangDetail PanchangDetail4 = new PanchangDetail();

                PanchangDetail4.PanchagSubheading = "राहु वास";
                PanchangDetail4.PanchangSubheadingDetail = religiousDateDetails.RahuVasa;

                PanchangDetail PanchangDetail5 = new PanchangDetail();

                PanchangDetail5.PanchagSubheading = "अग्निवास";
                PanchangDetail5.PanchangSubheadingDetail = religiousDateDetails.AgniVasa;


                PanchangDetail PanchangDetail6 = new PanchangDetail();

                PanchangDetail6.PanchagSubheading = "चन्द्र वास";
                PanchangDetail6.PanchangSubheadingDetail = religiousDateDetails.ChandraVasa;



                PanchangDetail PanchangDetail7 = new PanchangDetail();

                PanchangDetail7.PanchagSubheading = "चौघड़ियां";
                PanchangDetail7.PanchangSubheadingDetail = religiousDateDetails.Choghadiya;


                if(!string.IsNullOrEmpty(PanchangDetail1.PanchangSubheadingDetail))
                {
                    panchangData.Add(PanchangDetail1);
                }

                if (!string.IsNullOrEmpty(PanchangDetail2.PanchangSubheadingDetail))
                {
                    panchangData.Add(PanchangDetail2);
                }

                if (!string.IsNullOrEmpty(PanchangDetail3.PanchangSubheadingDetail))
                {
                    panchangData.Add(PanchangDetail3);
                }

                if (!string.IsNullOrEmpty(PanchangDetail4.PanchangSubheadingDetail))
                {
                    panchangData.Add(PanchangDetail4);
                }

                if (!string.IsNullOrEmpty(PanchangDetail5.PanchangSubheadingDetail))
                {
                    panchangData.Add(PanchangDetail5);
                }


                if (!string.IsNullOrEmpty(PanchangDetail6.PanchangSubheadingDetail))
                {
                    panchangData.Add(PanchangDetail6);
                }


                if (!string.IsNullOrEmpty(PanchangDetail7.PanchangSubheadingDetail))
                {
                    panchangData.Add(PanchangDetail7);
                }

                listView.ItemsSource = panchangData;

                listView.HeightRequest = (35 * panchangData.Count + 10 * panchangData.Count);
            }

        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            StackLayout stackLayout = (StackLayout)sender;

            if (OnClickData != null)
            {
                OnClickData(Date, PanchangHeadings, stackLayout.AutomationId, stackLayout.ClassId);
            }
        }

        public delegate void PanchangHandler(string date, PanchangHeadings panchangHeadings, string text, string subtext);
    }
}
