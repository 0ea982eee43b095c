/*
 * A Xamarin.Forms view that lists the inauspicious-time entries for one date and reports taps on
 * its rows. The constructor stores the date and heading before building the XAML. BindPanchang
 * fills the list from a ReligiousDateDetails, skips entries with no time text, and sizes the list
 * to the number of rows. The tap handler passes the stored date and heading, plus two strings from
 * the tapped row, to OnClickData subscribers.
 */
using static TeldaNo.Classes.Globals;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;
using System.Collections.ObjectModel;
using TeldaNo.Classes;

namespace TeldaNo.UI.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InauspiciousTimeWidget : ContentView
    {
        /// <summary>
        /// Subscribers get the widget's stored date and heading plus the AutomationId and ClassId
        /// of the tapped row, as text and subtext.
        /// </summary>
        public delegate void PanchangHandler(string date, PanchangHeadings panchangHeadings, string text, string subtext);

        /// <summary>
        /// Raised only when a row is tapped and at least one handler is attached.
        /// </summary>
        public event PanchangHandler OnClickData;

        public string Date { get; set; }
        public PanchangHeadings PanchangHeadings { get; set; }

        public InauspiciousTimeWidget(string date, PanchangHeadings panchangHeadings)
        {
            this.Date = date;
            this.PanchangHeadings = panchangHeadings;
            InitializeComponent();
        }

        /// <summary>
        /// Only the InauspiciousTime heading fills the list, and it is this parameter that is
        /// checked, not the PanchangHeadings property. For any other heading the list is left with
        /// no source and the title label is unchanged.
        /// </summary>
        public void BindPanchang(ReligiousDateDetails religiousDateDetails, PanchangHeadings panchangHeadings)
        {
            // Clearing the source first means a call with a different heading shows an empty list
            // rather than the previous rows.
            listView.ItemsSource = null;

            if (panchangHeadings == PanchangHeadings.InauspiciousTime)
            {
                ObservableCollection<PanchangDetail> source = new ObservableCollection<PanchangDetail>();
                source.Clear();

                PanchangMainHeadingLbl.Text = "अशुभ मुहूर्त समय";

                PanchangDetail RahuKalam = new PanchangDetail() { PanchagSubheading = "राहुकाल", PanchangSubheadingDetail = religiousDateDetails.RahuKalam };
                PanchangDetail GulikaiKalam = new PanchangDetail() { PanchagSubheading = "गुलिक काल", PanchangSubheadingDetail = religiousDateDetails.GulikaiKalam };
                PanchangDetail Yamganda = new PanchangDetail() { PanchagSubheading = "यमगण्ड", PanchangSubheadingDetail = religiousDateDetails.Yamganda };
                PanchangDetail DurMuhurtam = new PanchangDetail() { PanchagSubheading = "दुर्मुहूर्त", PanchangSubheadingDetail = religiousDateDetails.DurMuhurtam };

                PanchangDetail Varjyam = new PanchangDetail() { PanchagSubheading = "वर्ज्य", PanchangSubheadingDetail = religiousDateDetails.Varjyam };
                PanchangDetail Bhadra = new PanchangDetail() { PanchagSubheading = "भद्रा", PanchangSubheadingDetail = religiousDateDetails.Bhadra };
                PanchangDetail Moola = new PanchangDetail() { PanchagSubheading = "गण्ड मूल", PanchangSubheadingDetail = religiousDateDetails.Moola };
                PanchangDetail Panchaka = new PanchangDetail() { PanchagSubheading = "पंचक", PanchangSubheadingDetail = religiousDateDetails.Panchaka };

                // Entries whose detail is null or empty are left out, so the list keeps the order
                // above but holds only the entries that have a time.
                if (!string.IsNullOrEmpty(RahuKalam.PanchangSubheadingDetail))
                {
                    source.Add(RahuKalam);
                }
                if (!string.IsNullOrEmpty(GulikaiKalam.PanchangSubheadingDetail))
                {
                    source.Add(GulikaiKalam);
                }
                if (!string.IsNullOrEmpty(Yamganda.PanchangSubheadingDetail))
                {
                    source.Add(Yamganda);
                }
                if (!string.IsNullOrEmpty(DurMuhurtam.PanchangSubheadingDetail))
                {
                    source.Add(DurMuhurtam);
                }
                if (!string.IsNullOrEmpty(Varjyam.PanchangSubheadingDetail))
                {
                    source.Add(Varjyam);
                }
                if (!string.IsNullOrEmpty(Bhadra.PanchangSubheadingDetail))
                {
                    source.Add(Bhadra);
                }
                if (!string.IsNullOrEmpty(Moola.PanchangSubheadingDetail))
                {
                    source.Add(Moola);
                }
                if (!string.IsNullOrEmpty(Panchaka.PanchangSubheadingDetail))
                {
                    source.Add(Panchaka);
                }

                listView.ItemsSource = source;
                // Each row gets 45 units of height (35 plus 10). For example, three non-empty
                // entries give 135, and no entries give 0.
                listView.HeightRequest = 35 * source.Count + (10 * source.Count);
            }
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // The cast assumes the gesture sits on a StackLayout. Any other sender type throws
            // InvalidCastException.
            StackLayout stackLayout = (StackLayout)sender;
            if(OnClickData != null)
            {
                OnClickData(Date, PanchangHeadings, stackLayout.AutomationId, stackLayout.ClassId);
            }
        }
    }
}
