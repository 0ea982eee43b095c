/*
 * Shows the "Others" group of one day's panchang details as a list and reports taps on its rows.
 * BindPanchang reads selected fields of a ReligiousDateDetails into PanchangDetail rows, skips
 * empty ones and sizes the list to fit them. A tap raises OnClickData with the date and heading
 * given to the constructor plus identifiers carried by the tapped layout. BindPanchang must be
 * called after construction for any rows to appear.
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
    public partial class OthersWidget : ContentView
    {
        /// <summary>
        /// Date and PanchangHeadings are set by the constructor and passed unchanged to every
        /// OnClickData call.
        /// </summary>
        public string Date { get; set; }
        public event PanchangHandler OnClickData;
        public PanchangHeadings PanchangHeadings { get; set; }

        public OthersWidget(string date, PanchangHeadings panchangHeadings)
        {
            Date = date;
            PanchangHeadings = panchangHeadings;
            InitializeComponent();
        }

        /// <summary>
        /// The list is cleared first, so any heading other than PanchangHeadings.Others leaves it
        /// empty instead of showing rows from an earlier call.
        /// </summary>
        public void BindPanchang(ReligiousDateDetails religiousDateDetails, PanchangHeadings panchangHeadings)
        {
            listView.ItemsSource = null;

            if (panchangHeadings == PanchangHeadings.Others)
            {
                ObservableCollection<PanchangDetail> panchangData = new ObservableCollection<PanchangDetail>();
                panchangData.Clear();
                PanchangMainHeadingLbl.Text = "अन्य";

                // Each of the seven rows pairs a fixed Devanagari label with one field of
                // religiousDateDetails; reading those fields throws NullReferenceException if
                // religiousDateDetails is null.
                PanchangDetail anandadiYoga = new PanchangDetail();

                anandadiYoga.PanchagSubheading = "आनन्दादि योग";
                anandadiYoga.PanchangSubheadingDetail = religiousDateDetails.AnandadiYoga;

                PanchangDetail homahuti = new PanchangDetail();

                homahuti.PanchagSubheading = "होमाहुति";
                homahuti.PanchangSubheadingDetail = religiousDateDetails.Homahuti;

                PanchangDetail dishaShool = new PanchangDetail();

                dishaShool.PanchagSubheading = "दिशा शूल";
                dishaShool.PanchangSubheadingDetail = religiousDateDetails.DishaShool;

                PanchangDetail rahuVasa = new PanchangDetail();

                rahuVasa.PanchagSubheading = "राहु वास";
                rahuVasa.PanchangSubheadingDetail = religiousDateDetails.RahuVasa;

                PanchangDetail agniVasa = new PanchangDetail();

                agniVasa.PanchagSubheading = "अग्निवास";
                agniVasa.PanchangSubheadingDetail = religiousDateDetails.AgniVasa;


                PanchangDetail chandraVasa = new PanchangDetail();

                chandraVasa.PanchagSubheading = "चन्द्र वास";
                chandraVasa.PanchangSubheadingDetail = religiousDateDetails.ChandraVasa;



                PanchangDetail choghadiya = new PanchangDetail();

                choghadiya.PanchagSubheading = "चौघड़ियां";
                choghadiya.PanchangSubheadingDetail = religiousDateDetails.Choghadiya;


                // Rows whose detail is null or empty are dropped and the rest keep the order
                // below, so the list shows between zero and seven rows.
                if(!string.IsNullOrEmpty(anandadiYoga.PanchangSubheadingDetail))
                {
                    panchangData.Add(anandadiYoga);
                }

                if (!string.IsNullOrEmpty(homahuti.PanchangSubheadingDetail))
                {
                    panchangData.Add(homahuti);
                }

                if (!string.IsNullOrEmpty(dishaShool.PanchangSubheadingDetail))
                {
                    panchangData.Add(dishaShool);
                }

                if (!string.IsNullOrEmpty(rahuVasa.PanchangSubheadingDetail))
                {
                    panchangData.Add(rahuVasa);
                }

                if (!string.IsNullOrEmpty(agniVasa.PanchangSubheadingDetail))
                {
                    panchangData.Add(agniVasa);
                }


                if (!string.IsNullOrEmpty(chandraVasa.PanchangSubheadingDetail))
                {
                    panchangData.Add(chandraVasa);
                }


                if (!string.IsNullOrEmpty(choghadiya.PanchangSubheadingDetail))
                {
                    panchangData.Add(choghadiya);
                }

                listView.ItemsSource = panchangData;

                // Each row gets 45 units of height; for example, four non-empty rows give 4 × 35 +
                // 4 × 10 = 180, and no rows give 0.
                listView.HeightRequest = (35 * panchangData.Count + 10 * panchangData.Count);
            }

        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // The cast assumes the recognizer is attached to a StackLayout; any other sender
            // throws InvalidCastException.
            StackLayout stackLayout = (StackLayout)sender;

            // Taps are ignored while no handler is subscribed.
            if (OnClickData != null)
            {
                // The layout's AutomationId and ClassId reach subscribers as the text and subtext
                // arguments.
                OnClickData(Date, PanchangHeadings, stackLayout.AutomationId, stackLayout.ClassId);
            }
        }

        public delegate void PanchangHandler(string date, PanchangHeadings panchangHeadings, string text, string subtext);
    }
}
