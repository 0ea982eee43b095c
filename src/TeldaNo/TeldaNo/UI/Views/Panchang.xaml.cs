/*
 * Shows one day's panchang entry. The constructor stores the calendar position it was opened with,
 * then Load shows a loading popup while BindData fills the header labels and BindPanchangDetails
 * builds six section widgets into a stack layout. Tapping an item in any section raises
 * OnClickData, which opens a PanchangPopUp for that item. Tapping the header frame opens a
 * PanchangBoxPopUp keyed by the date kept in its ClassId. Pressing back replaces this page with
 * Home and passes the stored date and both counters back unchanged.
 */
using System;

using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TeldaNo.Classes;
using TeldaNo.UI.Controls;
using System.Threading.Tasks;

namespace TeldaNo.UI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Panchang : CoolContentPage
    {
        /// <summary>
        /// Used only to build Home on back press. The constructor always overwrites the Now
        /// initializer.
        /// </summary>
        internal DateTime _DisplayStartDate = DateTime.Now;
        /// <summary>
        /// Received from the caller and handed back to Home as they are. This page never reads or
        /// changes them otherwise.
        /// </summary>
        int _numberClick,_numberClickForNextMonth;
        
        public Panchang(ReligiousDateDetails religiousDateDetails,DateTime dateTime,int numberClick,int numberClickForNextMonth)
        {
            _DisplayStartDate = dateTime;
            _numberClick = numberClick;
            _numberClickForNextMonth = numberClickForNextMonth;
            // Must run before Load, because BindData writes to the named XAML elements, which are
            // not created until InitializeComponent runs.
            InitializeComponent();
            // Load is async void, so the constructor returns before binding finishes and the rest
            // of the load runs after construction.
            Load(religiousDateDetails);
        }

        async void Load(ReligiousDateDetails religiousDateDetails)
        {
            // The loading popup is popped only when BindData returns true, which it does whenever
            // it finishes without throwing. If it throws, neither of the next two steps runs.
            await PopupNavigation.Instance.PushAsync(new LoadScreen(),true);
            if (await BindData(religiousDateDetails))
            {
                await PopupNavigation.Instance.PopAsync();
                // The main frame is shown only after binding is done and the loading popup is
                // gone.
                FrameMain1.IsVisible =true;
            }
        }
        async Task<bool> BindData(ReligiousDateDetails religiousDateDetails)
        {
            // Header labels are filled only for non-null details.
            if (religiousDateDetails != null)
            {
                // FullDate tokens are used as [1] [0] for the day label and [2] for the year, so
                // "A B C" shows "B A" and "C".
                var fullDateInPatterns = religiousDateDetails.FullDate.Split(' ');
                // DateInPattern is read as month/day/year. Convert.ToInt32 throws on a non-numeric
                // part, and the DateTime constructor throws on an out-of-range combination.
                int month = Convert.ToInt32(religiousDateDetails.DateInPattern.Split('/')[0]);
                int date = Convert.ToInt32(religiousDateDetails.DateInPattern.Split('/')[1]);
                int yr = Convert.ToInt32(religiousDateDetails.DateInPattern.Split('/')[2]);
                // Only the DayOfWeek of this result is used. It is mapped to a display name by
                // Globals.HindiDays.
                DateTime dt = Globals.DayOfWeek(new DateTime(yr, month, date));
                // The frame carries the date string so FrameMain_Tapped can pass it to
                // PanchangBoxPopUp.
                FrameMain.ClassId= religiousDateDetails.DateInPattern;
                DateLbl.Text = religiousDateDetails.Maah.Trim();
                PakshaAndRituLbl.Text = religiousDateDetails.Paksha.Trim()+", "+ religiousDateDetails.Ritu.Trim()+", "+ religiousDateDetails.Ayan.Trim();
                SamvataLbl.Text = religiousDateDetails.Samvata.Trim();
                DayMonthLbl.Text = fullDateInPatterns[1] +" "+ fullDateInPatterns[0];
                YearLbl.Text = fullDateInPatterns[2];
                string day = dt.DayOfWeek.ToString();
                DayLbl.Text = Globals.HindiDays(day);
                TithiLbl.Text = religiousDateDetails.Tithi.Trim()+", " + religiousDateDetails.Nakshatra.Trim()+", " + religiousDateDetails.Yoga.Trim();
                // Despite its name, this label gets eight comma-joined fields, from Suryodaya
                // through Ratrimana.
                NakshtraAndYogaLbl.Text = religiousDateDetails.Suryodaya.Trim()+", " + religiousDateDetails.Suryast.Trim()+", " + religiousDateDetails.Chandrodaya.Trim()+", " + religiousDateDetails.Chandrast.Trim() + ", " + religiousDateDetails.SunSign.Trim() + ", " + religiousDateDetails.MoonSign.Trim() + ", " + religiousDateDetails.Dinamana.Trim()+", " + religiousDateDetails.Ratrimana.Trim();
                // Only the first space-separated word of Tithi is passed to MoonNature.
                MoonImg.Source = Globals.MoonNature(religiousDateDetails.Tithi.Trim().Split(' ')[0]);
            }
            await BindPanchangDetails(religiousDateDetails);
            return true;
        }
        async Task BindPanchangDetails(ReligiousDateDetails religiousDateDetails)
        {
            // Clearing first keeps a rebind from appending a second set of sections. For each
            // widget, the same date and heading go to both the constructor and BindPanchang, and
            // the order of the Add calls sets the order on screen.
            stackLayoutPanchang.Children.Clear(); PanchangDetailsWidget panchangDetailsWidget = new PanchangDetailsWidget(religiousDateDetails.DateInPattern, Globals.PanchangHeadings.PanchangDetails);
            panchangDetailsWidget.BindPanchang(religiousDateDetails, Globals.PanchangHeadings.PanchangDetails);
            // All six widgets subscribe to this same handler, so every section opens its popup the
            // same way.
            panchangDetailsWidget.OnClickData += AuspiciousTimeWidget_OnClickData; stackLayoutPanchang.Children.Add(panchangDetailsWidget);
            CalculationRelatedToSunAndMoonWidget calculationRelatedToSunAndMoonWidget = new CalculationRelatedToSunAndMoonWidget(religiousDateDetails.DateInPattern, Globals.PanchangHeadings.CalculationRelatedToSunAndMoon);
            calculationRelatedToSunAndMoonWidget.BindPanchang(religiousDateDetails, Globals.PanchangHeadings.CalculationRelatedToSunAndMoon);
            calculationRelatedToSunAndMoonWidget.OnClickData += AuspiciousTimeWidget_OnClickData; stackLayoutPanchang.Children.Add(calculationRelatedToSunAndMoonWidget);
            AuspiciousTimeWidget auspiciousTimeWidget = new AuspiciousTimeWidget(religiousDateDetails.DateInPattern, Globals.PanchangHeadings.AuspiciousTime);
            auspiciousTimeWidget.BindPanchang(religiousDateDetails, Globals.PanchangHeadings.AuspiciousTime);
            auspiciousTimeWidget.OnClickData += AuspiciousTimeWidget_OnClickData; stackLayoutPanchang.Children.Add(auspiciousTimeWidget);
            InauspiciousTimeWidget inauspiciousTimeWidget = new InauspiciousTimeWidget(religiousDateDetails.DateInPattern, Globals.PanchangHeadings.InauspiciousTime);
            inauspiciousTimeWidget.BindPanchang(religiousDateDetails, Globals.PanchangHeadings.InauspiciousTime);
            inauspiciousTimeWidget.OnClickData += AuspiciousTimeWidget_OnClickData; stackLayoutPanchang.Children.Add(inauspiciousTimeWidget);
            FastAndFestivalsWidget fastAndFestivalsWidget = new FastAndFestivalsWidget(religiousDateDetails.DateInPattern, Globals.PanchangHeadings.FastAndFestivals);
            fastAndFestivalsWidget.BindPanchang(religiousDateDetails, Globals.PanchangHeadings.FastAndFestivals);
            fastAndFestivalsWidget.OnClickData += AuspiciousTimeWidget_OnClickData; stackLayoutPanchang.Children.Add(fastAndFestivalsWidget);
            OthersWidget othersWidget = new OthersWidget(religiousDateDetails.DateInPattern, Globals.PanchangHeadings.Others);
            othersWidget.BindPanchang(religiousDateDetails, Globals.PanchangHeadings.Others);
            othersWidget.OnClickData += AuspiciousTimeWidget_OnClickData; stackLayoutPanchang.Children.Add(othersWidget);
        }
        #region FiredWhenCalendarItemClickEvents

        async void PanchangDetailsWidget_OnClickData(string date, Globals.PanchangHeadings panchangHeadings, string subtext, string text)
        {
            await PopupNavigation.Instance.PushAsync(new Controls.PanchangPopUp(date, panchangHeadings, text, subtext), true);
        }

        async void CalculationRelatedToSunAndMoonWidget_OnClickData(string date, Globals.PanchangHeadings panchangHeadings, string subtext, string text)
        {
            await PopupNavigation.Instance.PushAsync(new Controls.PanchangPopUp(date, panchangHeadings, text, subtext), true);
        }

        async void AuspiciousTimeWidget_OnClickData(string date, Globals.PanchangHeadings panchangHeadings, string subtext, string text)
        {
            // The event delivers subtext before text, but PanchangPopUp is built with text before
            // subtext. The order is swapped here on purpose.
            await PopupNavigation.Instance.PushAsync(new Controls.PanchangPopUp(date, panchangHeadings, text, subtext), true);
        }
        async void InauspiciousTimeWidget_OnClickData(string date, Globals.PanchangHeadings panchangHeadings, string subtext, string text)
        {
            await PopupNavigation.Instance.PushAsync(new Controls.PanchangPopUp(date, panchangHeadings, text, subtext), true);
        }
        async void FastAndFestivalsWidget_OnClickData(string date, Globals.PanchangHeadings panchangHeadings, string subtext, string text)
        {
            await PopupNavigation.Instance.PushAsync(new Controls.PanchangPopUp(date, panchangHeadings, text, subtext), true);
        }

        async void OthersWidget_OnClickData(string date, Globals.PanchangHeadings panchangHeadings, string subtext, string text)
        {
            await PopupNavigation.Instance.PushAsync(new Controls.PanchangPopUp(date, panchangHeadings, text, subtext), true);
        }
        #endregion FiredWhenCalendarItemClickEvents

        /// <summary>
        /// Overrides the hardware back button so that it rebuilds Home from the stored state
        /// instead of popping.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            // Home is pushed before this page is removed, so the stack ends with Home where this
            // page was. The push is not awaited.
            Navigation.PushAsync(new Home(_DisplayStartDate,_numberClick,_numberClickForNextMonth));
            Navigation.RemovePage(this);
            // Returning true stops the default back navigation from also running.
            return true;
        }

        async void FrameMain_Tapped(object sender, EventArgs e)
        {
            // The cast assumes the handler is attached to a Frame. Its ClassId holds the
            // DateInPattern set in BindData.
            Frame frame = (Frame)sender;
            await PopupNavigation.Instance.PushAsync(new Controls.PanchangBoxPopUp(frame.ClassId), true);
        }
    }
}
