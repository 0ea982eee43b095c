/*
 * Shows the panchang for one date at a time, reading each day's record from
 * Globals.GetReligiousDateDetails by matching a month/day/year key string. The constructor and
 * UpdateDate share one path: build the key from _DisplayStartDate, look up the record, show a
 * LoadScreen popup, run BindData, then pop the popup and reveal FrameMain1. BindData fills the
 * header labels and hands off to BindPanchangDetails, which rebuilds six section widgets whose
 * clicks open PanchangPopUp. The previous and next buttons and the date picker all move the date
 * through UpdateDate, which raises DisplayMonthChanged before rebinding.
 */
using TeldaNo.Classes;
using TeldaNo.UI.Controls;
using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeldaNo.UI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DainikPanchang : ContentPage
    {
        public delegate void DisplayMonthChangedEventHandler(MonthChangedEventArgs e);
        /// <summary>
        /// Raised by UpdateDate on every date change, including a one-day step within the same
        /// month, with the old and new dates.
        /// </summary>
        public event DisplayMonthChangedEventHandler DisplayMonthChanged;

        /// <summary>
        /// Record for the displayed date, or null when no entry's DateInPattern matches the key.
        /// </summary>
        ReligiousDateDetails _religious;
        /// <summary>
        /// The setter keeps _DisplayMonth and _DisplayYear in step. Writing the internal field
        /// directly skips that.
        /// </summary>
        public DateTime DisplayStartDate
        {
            get { return _DisplayStartDate; }
            set
            {
                _DisplayStartDate = value;
                _DisplayMonth = _DisplayStartDate.Month;
                _DisplayYear = _DisplayStartDate.Year;
            }
        }

        /// <summary>
        /// Starts as DateTime.Now, time of day included. Lookups use only the month, day and year,
        /// and DaysBetween strips the time with .Date.
        /// </summary>
        internal DateTime _DisplayStartDate = DateTime.Now;
        int _DisplayMonth;
        int _DisplayYear;
        CultureInfo _cultureInfo = new CultureInfo(CultureInfo.CurrentUICulture.LCID);
        Calendar sysCal;

        public DainikPanchang()
        {
            InitializeComponent();

            _DisplayMonth = _DisplayStartDate.Month;
            _DisplayYear = _DisplayStartDate.Year;
            _cultureInfo = new CultureInfo(CultureInfo.CurrentUICulture.LCID);
            sysCal = _cultureInfo.Calendar;


            // The key has no zero padding, so 5 March 2020 becomes "3/5/2020". It must match
            // DateInPattern character for character, or the lookup finds nothing.
            string date = string.Format("{0}/{1}/{2}", _DisplayStartDate.Month, _DisplayStartDate.Day, _DisplayStartDate.Year);
            // FirstOrDefault yields null when nothing matches. BindData then leaves the header
            // labels as they were and empties the section area.
            _religious = Globals.GetReligiousDateDetails.Where(x => x.DateInPattern == date).FirstOrDefault();


            // These limits match the boundary dates BindData tests when it hides the previous and
            // next buttons.
            datePicker.MinimumDate = new DateTime(2020, 1, 1);
            datePicker.MaximumDate = new DateTime(2021, 12, 31);
            // Load is async void and is not awaited, so the constructor returns before the data is
            // bound. FrameMain1 appears only once binding finishes.
            Load();
        }

        private async void  Load()
        {
            // The loading popup goes up first and is popped only after BindData returns true,
            // which every completed path does.
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new LoadScreen(), true);
            if (await BindData(_religious)) {
                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
                FrameMain1.IsVisible = true;

            }
        }

        private async System.Threading.Tasks.Task<bool> BindData(ReligiousDateDetails religiousDateDetails)
        {
            // The previous button is hidden only on exactly 1 January 2020, so single-day steps
            // cannot move below the picker's minimum.
            if (_DisplayStartDate.Year == 2020 && _DisplayStartDate.Month == 1 && _DisplayStartDate.Day == 1)
            {
                MonthGoPrev.IsVisible = false;
            }
            else
            {
                MonthGoPrev.IsVisible = true;
            }

            // The same applies to the next button on exactly 31 December 2021, the picker's
            // maximum.
            if (_DisplayStartDate.Year == 2021 && _DisplayStartDate.Month == 12 && _DisplayStartDate.Day == 31)
            {
                MonthGoNext.IsVisible = false;
            }
            else
            {
                MonthGoNext.IsVisible = true;
            }
            




            if (religiousDateDetails != null)
            {

                // FullDate needs at least three space-separated tokens, or the indexing below
                // throws. For a value "A B C", DayMonthLbl shows "B A" and YearLbl shows "C".
                string[] fd = religiousDateDetails.FullDate.Split(' ');
                // Parses the parts back from the same month/day/year layout the key was built
                // with, so month comes first.
                int month = Convert.ToInt32(religiousDateDetails.DateInPattern.Split('/')[0]);
                int day = Convert.ToInt32(religiousDateDetails.DateInPattern.Split('/')[1]);
                int year = Convert.ToInt32(religiousDateDetails.DateInPattern.Split('/')[2]);

                var dt = Globals.DayOfWeek(new DateTime(year, month, day));

                // The date key is stored on the frame so FrameMain_Tapped can pass it to
                // PanchangBoxPopUp.
                FrameMain.ClassId = religiousDateDetails.DateInPattern;
                DateLbl.Text = religiousDateDetails.Maah.Trim();
                PakshaAndRituLbl.Text = religiousDateDetails.Paksha.Trim()+", "+ religiousDateDetails.Ritu.Trim()+", "+ religiousDateDetails.Ayan.Trim();
                SamvataLbl.Text = religiousDateDetails.Samvata.Trim();
                DayMonthLbl.Text = fd[1]+" "+ fd[0];
                YearLbl.Text = fd[2];
                // The name string of the DayOfWeek value is what Globals.HindiDays receives.
                var engDay = dt.DayOfWeek.ToString();
                
                DayLbl.Text = Globals.HindiDays(engDay);
                TithiLbl.Text = religiousDateDetails.Tithi.Trim()+", "+religiousDateDetails.Nakshatra.Trim()+", "+religiousDateDetails.Yoga.Trim();
                NakshtraAndYogaLbl.Text = religiousDateDetails.Suryodaya.Trim() + ", " + religiousDateDetails.Suryast.Trim() + ", " + religiousDateDetails.Chandrodaya.Trim() + ", " + religiousDateDetails.Chandrast.Trim() + ", " + religiousDateDetails.SunSign.Trim() + ", " + religiousDateDetails.MoonSign.Trim() + ", " + religiousDateDetails.Dinamana.Trim() + ", " + religiousDateDetails.Ratrimana.Trim();
                // Only the first word of the tithi text chooses the moon image.
                MoonImg.Source = Globals.MoonNature(religiousDateDetails.Tithi.Trim().Split(' ')[0]);
                MonthYearLabel.Text = religiousDateDetails.FullDate;
            }

            // Runs even when the record is null, so sections left over from the previous date are
            // cleared.
            await BindPanchangDetails(religiousDateDetails);

            return true;

        }




        private async System.Threading.Tasks.Task<bool> BindPanchangDetails(ReligiousDateDetails religiousDateDetails)
        {
            

            // Clearing first stops sections from piling up across date changes. With a null record
            // the area stays empty.
            stackLayoutPanchang.Children.Clear();

            if (religiousDateDetails == null)
            {
                return true;
            }

            // All six sections follow the same sequence in a fixed display order. Each is
            // constructed with the date key and its heading, bound to the record, and has its
            // click handler attached.
            PanchangDetailsWidget panc = new PanchangDetailsWidget(religiousDateDetails.DateInPattern, Globals.PanchangHeadings.PanchangDetails);
            panc.BindPanchang(religiousDateDetails, Globals.PanchangHeadings.PanchangDetails);
            panc.OnClickData += Panc_OnClickData;
            stackLayoutPanchang.Children.Add(panc);


            CalculationRelatedToSunAndMoonWidget calculationRelatedToSunAndMoon = new CalculationRelatedToSunAndMoonWidget(religiousDateDetails.DateInPattern, Globals.PanchangHeadings.CalculationRelatedToSunAndMoon);
            calculationRelatedToSunAndMoon.BindPanchang(religiousDateDetails, Globals.PanchangHeadings.CalculationRelatedToSunAndMoon);
            calculationRelatedToSunAndMoon.OnClickData += CalculationRelatedToSunAndMoon_OnClickData;
            stackLayoutPanchang.Children.Add(calculationRelatedToSunAndMoon);



            AuspiciousTimeWidget auspiciousTime = new AuspiciousTimeWidget(religiousDateDetails.DateInPattern, Globals.PanchangHeadings.AuspiciousTime);
            auspiciousTime.BindPanchang(religiousDateDetails, Globals.PanchangHeadings.AuspiciousTime);
            auspiciousTime.OnClickData += AuspiciousTime_OnClickData;
            stackLayoutPanchang.Children.Add(auspiciousTime);


            InauspiciousTimeWidget insauspiciousTime = new InauspiciousTimeWidget(religiousDateDetails.DateInPattern, Globals.PanchangHeadings.InauspiciousTime);
            insauspiciousTime.BindPanchang(religiousDateDetails, Globals.PanchangHeadings.InauspiciousTime);
            insauspiciousTime.OnClickData += InauspiciousTime_OnClickData;
            stackLayoutPanchang.Children.Add(insauspiciousTime);

            FastAndFestivalsWidget fastAndFestivalsWidget = new FastAndFestivalsWidget(religiousDateDetails.DateInPattern, Globals.PanchangHeadings.FastAndFestivals);
            fastAndFestivalsWidget.BindPanchang(religiousDateDetails, Globals.PanchangHeadings.FastAndFestivals);
            fastAndFestivalsWidget.OnClickData += FastAndFestival_OnClickData;
            stackLayoutPanchang.Children.Add(fastAndFestivalsWidget);

            OthersWidget others = new OthersWidget(religiousDateDetails.DateInPattern, Globals.PanchangHeadings.Others);
            others.BindPanchang(religiousDateDetails, Globals.PanchangHeadings.Others);
            others.OnClickData += Others_OnClickData;
            stackLayoutPanchang.Children.Add(others);

            return true;
                     
        }

        /// <summary>
        /// The handler receives subtext before text, but PanchangPopUp is given text before
        /// subtext. The other five handlers pass them in the same order.
        /// </summary>
        private async void Panc_OnClickData(string date, Globals.PanchangHeadings panchangHeadings, string subtext, string text)
        {
           
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new PanchangPopUp(date,panchangHeadings, text, subtext), true);
        }

        private async void CalculationRelatedToSunAndMoon_OnClickData(string date, Globals.PanchangHeadings panchangHeadings, string subtext, string text)
        {

            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new PanchangPopUp(date, panchangHeadings, text, subtext), true);
        }

        private async void AuspiciousTime_OnClickData(string date, Globals.PanchangHeadings panchangHeadings, string subtext, string text)
        {

            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new PanchangPopUp(date, panchangHeadings, text, subtext), true);

        }
        private async void InauspiciousTime_OnClickData(string date, Globals.PanchangHeadings panchangHeadings, string subtext, string text)
        {

            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new PanchangPopUp(date, panchangHeadings, text, subtext), true);
        }

        private async void FastAndFestival_OnClickData(string date, Globals.PanchangHeadings panchangHeadings, string subtext, string text)
        {

            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new PanchangPopUp(date, panchangHeadings, text, subtext), true);
        }

        private async void Others_OnClickData(string date, Globals.PanchangHeadings panchangHeadings, string subtext, string text)
        {

            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new PanchangPopUp(date, panchangHeadings, text, subtext), true);
        }

        /// <summary>
        /// Hides the content while rebinding. For example, with DayToAdd = -1 on 5 March 2020, the
        /// new date is 4 March and the key becomes "3/4/2020".
        /// </summary>
        public async System.Threading.Tasks.Task UpdateDate(int DayToAdd)
        {
            FrameMain1.IsVisible = false;


            var e = new MonthChangedEventArgs();
            e.OldDisplayStartDate = _DisplayStartDate;
            DisplayStartDate = _DisplayStartDate.AddDays(DayToAdd);
            e.NewDisplayStartDate = _DisplayStartDate;
            // Subscribers run before the loading popup and the lookup, and they already see the
            // new date in DisplayStartDate.
            if (DisplayMonthChanged != null) { this.DisplayMonthChanged(e); }

            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new LoadScreen(), true);


            string date = string.Format("{0}/{1}/{2}", _DisplayStartDate.Month, _DisplayStartDate.Day, _DisplayStartDate.Year);
            _religious = Globals.GetReligiousDateDetails.Where(x => x.DateInPattern == date).FirstOrDefault();
            // The flow here matches Load: rebind, then pop the loading popup and show the content
            // again.
            if (await BindData(_religious))
            {
                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
                FrameMain1.IsVisible = true;


            }
        }

        private void MonthGoPrev_Clicked(object sender, EventArgs e)
        {
            // The returned Task is not awaited, so the click handler returns at once while the
            // update continues.
            UpdateDate(-1);
        }

        private void MonthGoNext_Clicked(object sender, EventArgs e)
        {
            
            UpdateDate(1);
        }

        private async void FrameMain_Tapped(object sender, EventArgs e)
        {
            // ClassId holds the date key that BindData last assigned to the tapped frame.
            var obj = (sender as Frame);

            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new PanchangBoxPopUp(obj.ClassId), true);
        }

        private void ChooseDate_Clicked(object sender, EventArgs e)
        {
            // Focusing opens the picker. The chosen date is handled in datePicker_Unfocused.
            datePicker.Focus();
        }

        private void datePicker_Unfocused(object sender, FocusEventArgs e)
        {
            datePicker.Unfocus();
            // Choosing the date already shown does nothing. Only a different calendar day triggers
            // a rebind.
            if (datePicker.Date.Month != _DisplayStartDate.Date.Month || datePicker.Date.Year != _DisplayStartDate.Date.Year || datePicker.Date.Day != _DisplayStartDate.Date.Day)
            {
                // Both arguments are midnight values. For example, shown 2020-03-05 and picked
                // 2020-03-08 gives 3, so UpdateDate(3).
                int days = DaysBetween(_DisplayStartDate.Date, datePicker.Date);

                UpdateDate(days);
            }
        }

        /// <summary>
        /// Returns d2 minus d1 in days. The result is positive when d2 is later, and the cast
        /// truncates any fraction toward zero.
        /// </summary>
        private int DaysBetween(DateTime d1, DateTime d2)
        {
           

            TimeSpan span = (d2).Subtract(d1); 
            
            return (int)(span.TotalDays);
        }
    }
}
