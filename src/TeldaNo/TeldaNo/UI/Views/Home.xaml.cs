/*
 * Shows a month calendar for 2020 and 2021. Each day cell is a DayBoxWidget matched by an M/D/YYYY
 * key against Globals.GetReligiousDateDetails and packed into WeekOfDaysControls rows of
 * MonthViewGrid, followed by a list of that month's festivals. A LoadScreen popup covers each
 * build and is popped when BuildCalendarUI returns true. Arrow and date-picker navigation all go
 * through UpdateMonth, which shifts _DisplayStartDate, raises DisplayMonthChanged and rebuilds.
 * The selected day lives in _numberClick and _numberClickForNextMonth, and BindData fills the
 * detail frame for whichever day ends up chosen.
 */
using TeldaNo.Classes;
using TeldaNo.Interfaces;
using TeldaNo.UI.Controls;
using ImageCircle.Forms.Plugin.Abstractions;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeldaNo.UI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Home : ContentPage
    {
        /// <summary>
        /// Defaults to the first day of the current month, with the current time of day kept. For
        /// example, on the 17th it is AddDays(-16).
        /// </summary>
        internal DateTime _DisplayStartDate = DateTime.Now.AddDays(-(DateTime.Now.Day - 1));
        /// <summary>
        /// The setter keeps _DisplayMonth and _DisplayYear in step. The constructors write the
        /// field directly, so they copy month and year themselves.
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

        private int _DisplayMonth;
        private int _DisplayYear;
        /// <summary>
        /// Day number to highlight on the next build. BuildCalendarUI resets it to 0 once it has
        /// matched, so it applies only once.
        /// </summary>
        private int _numberClick;
        /// <summary>
        /// Day number highlighted on every build, because BuildCalendarUI never resets it. A value
        /// of 0 means no selection, and then the day matching today's day number is shown.
        /// </summary>
        private int _numberClickForNextMonth;
        CultureInfo _cultureInfo = new CultureInfo(CultureInfo.CurrentUICulture.LCID);
        private System.Globalization.Calendar sysCal;
        private ReligiousDateDetails _religious;
        /// <summary>
        /// Returns to a known month with a remembered selection. It skips the update check that the
        /// parameterless constructor performs.
        /// </summary>
        public Home(DateTime dateTime, int numberClick, int numberClickForNextMonth)
        {
            _DisplayStartDate = dateTime;
            _numberClick = numberClick;
            _numberClickForNextMonth = numberClickForNextMonth;
            InitializeComponent();
            _DisplayMonth = _DisplayStartDate.Month;
            _DisplayYear = _DisplayStartDate.Year;
            _cultureInfo = new CultureInfo(CultureInfo.CurrentUICulture.LCID);
            sysCal = _cultureInfo.Calendar;
            Load();
            Globals.LoadAd();
        }
        /// <summary>
        /// Opens on the current month and clears the global next-month selection before building.
        /// </summary>
        public Home()
        {
            InitializeComponent();
            Globals._numberClickForNextMonth = 0;
            _DisplayMonth = _DisplayStartDate.Month;
            _DisplayYear = _DisplayStartDate.Year;
            _cultureInfo = new CultureInfo(CultureInfo.CurrentUICulture.LCID);
            sysCal = _cultureInfo.Calendar;
            Load(true);
            Globals.LoadAd();
        }

        #region Events

        public event DisplayMonthChangedEventHandler DisplayMonthChanged;

        #endregion

        /// <summary>
        /// The loading popup is pushed before the build and popped only after BuildCalendarUI
        /// reports success, and only then is FrameMain1 revealed.
        /// </summary>
        private async void Load(bool checkUpdate = false)
        {
            await PopupNavigation.Instance.PushAsync(new LoadScreen());
            if (await BuildCalendarUI())
            {
                await PopupNavigation.Instance.PopAsync();
                FrameMain1.IsVisible = true;
            }
            if (checkUpdate)
            {
                CheckUpdate();
            }
        }

        /// <summary>
        /// Limits the store-version check to once per calendar day. It compares the saved ShowDate
        /// string with today's date in "dd/MM/yyyy" form and saves the new date before checking.
        /// </summary>
        private async void CheckUpdate()
        {
            AppUpdate appUpdate = DependencyService.Get<ISQLite>().GetAppUpdate();
            string date = DateTime.Now.ToString("dd/MM/yyyy");
            if (appUpdate.ShowDate != date)
            {
                appUpdate.ShowDate = date;
                DependencyService.Get<ISQLite>().UpdateAppUpdate(appUpdate);
                Globals.GetAndroidStoreAppVersion();
            }
        }

        private async Task<bool> BuildCalendarUI()
        {
            // Hiding the previous arrow in January 2020 and the next arrow in December 2021 keeps
            // arrow navigation inside the two years the grid can draw.
            if (_DisplayStartDate.Year == 2020 && _DisplayStartDate.Month == 1)
            {
                MonthGoPrev.IsVisible = false;
            }
            else { MonthGoPrev.IsVisible = true; }

            if (_DisplayStartDate.Year == 2021 && _DisplayStartDate.Month == 12)
            {
                MonthGoNext.IsVisible = false;
            }
            else { MonthGoNext.IsVisible = true; }

            // For any other year the grid is neither cleared nor redrawn, but the festival list
            // below is still rebuilt.
            if (_DisplayStartDate.Year == 2020 || _DisplayStartDate.Year == 2021)
            {
                Int32 iDaysInMonth = sysCal.GetDaysInMonth(_DisplayStartDate.Year, _DisplayStartDate.Month);
                // Sunday is 0, so this offset is only the first cell's position when
                // _DisplayStartDate is the 1st of the month.
                Int32 iOffsetDays = (int)_DisplayStartDate.DayOfWeek;
                Int32 iWeekCount = 0;
                WeekOfDaysControls weekRowCtrl = new WeekOfDaysControls();
                MonthViewGrid.Children.Clear();
                await AddRowsToMonthGrid(iDaysInMonth, iOffsetDays);
                MonthYearLabel.Text = new DateTimeFormatInfo().GetMonthName(_DisplayMonth).HindiMonths() + " " + _DisplayYear;

                int timesRun = 0;
                for (int dayCounter = 1; dayCounter <= iDaysInMonth; dayCounter++)
                {
                    // A new week row starts when day+offset-1 is a multiple of 7, which means the
                    // day falls on a Sunday. For example, with offset 3 (the 1st is a Wednesday),
                    // day 5 gives 5+3-1=7, so day 5 opens row 2.
                    if (dayCounter != 1 && Math.IEEERemainder(dayCounter + iOffsetDays - 1, 7) == 0)
                    {
                        Grid.SetRow(weekRowCtrl, iWeekCount);
                        MonthViewGrid.Children.Add(weekRowCtrl);
                        weekRowCtrl = new WeekOfDaysControls();
                        iWeekCount++;
                    }
                    // The key has no zero padding, for example "3/5/2021". Because timesRun equals
                    // dayCounter-1, the day part equals dayCounter when the start date is the 1st.
                    string date = String.Format("{0}/{1}/{2}", _DisplayStartDate.Month, _DisplayStartDate.Day + (timesRun), _DisplayStartDate.Year);
                    // Null when the data has no entry for the date, and that null is passed on to
                    // the widget and to BindData.
                    var getFestivals = Globals.GetReligiousDateDetails.Where(x => x.DateInPattern == date).FirstOrDefault();
                    DayBoxWidget dayBox = new DayBoxWidget(getFestivals, dayCounter, _DisplayStartDate.Month);
                    dayBox.AddDetails(dayCounter.ToString(), date);

                    dayBox.OnClickDayBoxLabel += DayBox_OnClickDayBoxLabel;
                    // Today's cell gets the today background and loads its details into the detail
                    // frame.
                    if (new DateTime(_DisplayYear, _DisplayMonth, dayCounter) == DateTime.Today)
                    {
                        dayBox.SetBackground();
                        await BindData(getFestivals);
                    }
                    // The one-shot selection carried in from the constructor is applied to its day
                    // and then cleared.
                    if (_numberClick > 0)
                    {
                        if (_numberClick == dayCounter)
                        {
                            dayBox.SetBackgroundSelected();
                            await BindData(getFestivals);
                            _numberClick = 0;
                        }
                    }
                    // When nothing is selected, the else branch loads the cell whose day number
                    // matches today's day number. So browsing to another month shows, for example,
                    // the 17th of that month.
                    if (_numberClickForNextMonth == dayCounter)
                    {
                        dayBox.SetBackgroundSelected();
                        await BindData(getFestivals);
                    }
                    else
                    {
                        if (_numberClickForNextMonth == 0 && new DateTime(_DisplayYear, _DisplayMonth, dayCounter) != DateTime.Today)
                        {
                            if (dayCounter == DateTime.Today.Day)
                            {
                                await BindData(getFestivals);
                            }
                        }
                    }
                    timesRun++;
                    // Columns run from 1 (Sunday) to 7 (Saturday). With offset 3, day 1 lands in
                    // column 4, and day 5 lands in column 5-7+3=1 of row 2.
                    Grid.SetColumn(dayBox, dayCounter - (iWeekCount * 7) + iOffsetDays);
                    weekRowCtrl.BindData(dayBox);
                }
                // The last, possibly partial, week is added after the loop because the row break
                // only fires when a new week begins.
                Grid.SetRow(weekRowCtrl, iWeekCount);
                MonthViewGrid.Children.Add(weekRowCtrl);
            }
            await BuildCurrentMonthFestivals();

            return true;
        }

        /// <summary>
        /// Sets the heading to the month's Hindi name plus a fixed suffix, and picks the month's
        /// day count for BindFestivals. February uses Globals.CheckLeapYear to choose between 28
        /// and 29.
        /// </summary>
        private async Task BuildCurrentMonthFestivals()
        {
            var index = 0;
            if (_DisplayStartDate.Month == 1)
            {
                LblMonthFestival.Text = Globals.Month.January.ToString().HindiMonths() + " माह के व्रत एवं त्यौहार";
                index = 31;
            }
            else if (_DisplayStartDate.Month == 2)
            {
                LblMonthFestival.Text = Globals.Month.February.ToString().HindiMonths() + " माह के व्रत एवं त्यौहार";
                if (Globals.CheckLeapYear(_DisplayStartDate.Year))
                {
                    index = 29;
                }
                else
                {
                    index = 28;
                }
            }
            else if (_DisplayStartDate.Month == 3)
            {
                LblMonthFestival.Text = Globals.Month.March.ToString().HindiMonths() + " माह के व्रत एवं त्यौहार";
                index = 31;
            }
            else if (_DisplayStartDate.Month == 4)
            {
                LblMonthFestival.Text = Globals.Month.April.ToString().HindiMonths() + " माह के व्रत एवं त्यौहार";
                index = 30;
            }
            else if (_DisplayStartDate.Month == 5)
            {
                LblMonthFestival.Text = Globals.Month.May.ToString().HindiMonths() + " माह के व्रत एवं त्यौहार";
                index = 31;
            }
            else if (_DisplayStartDate.Month == 6)
            {
                LblMonthFestival.Text = Globals.Month.June.ToString().HindiMonths() + " माह के व्रत एवं त्यौहार";
                index = 30;
            }
            else if (_DisplayStartDate.Month == 7)
            {
                LblMonthFestival.Text = Globals.Month.July.ToString().HindiMonths() + " माह के व्रत एवं त्यौहार";
                index = 31;
            }
            else if (_DisplayStartDate.Month == 8)
            {
                LblMonthFestival.Text = Globals.Month.August.ToString().HindiMonths() + " माह के व्रत एवं त्यौहार";
                index = 31;
            }
            else if (_DisplayStartDate.Month == 9)
            {
                LblMonthFestival.Text = Globals.Month.September.ToString().HindiMonths() + " माह के व्रत एवं त्यौहार";
                index = 30;
            }
            else if (_DisplayStartDate.Month == 10)
            {
                LblMonthFestival.Text = Globals.Month.October.ToString().HindiMonths() + " माह के व्रत एवं त्यौहार";
                index = 31;
            }
            else if (_DisplayStartDate.Month == 11)
            {
                LblMonthFestival.Text = Globals.Month.November.ToString().HindiMonths() + " माह के व्रत एवं त्यौहार";
                index = 30;
            }
            else if (_DisplayStartDate.Month == 12)
            {
                LblMonthFestival.Text = Globals.Month.December.ToString().HindiMonths() + " माह के व्रत एवं त्यौहार";
                index = 31;
            }
            await BindFestivals(index);
        }

        /// <summary>
        /// Scans index consecutive day keys starting from the display start day and keeps only
        /// entries with a non-empty FestivalName. The date stored in each entry's key is parsed
        /// back as month/day/year to get its weekday.
        /// </summary>
        public async Task BindFestivals(int index)
        {
            List<FestivalsModel> festivals = new List<FestivalsModel>();
            for (int i = 0; i < index; i++)
            {
                string date = String.Format("{0}/{1}/{2}", _DisplayStartDate.Month, _DisplayStartDate.Day + i, _DisplayStartDate.Year);
                var getFestivals = Globals.GetReligiousDateDetails.Where(x => x.DateInPattern == date).FirstOrDefault();
                if (getFestivals != null)
                {
                    if (!string.IsNullOrEmpty(getFestivals.FestivalName))
                    {
                        var month = Convert.ToInt32(getFestivals.DateInPattern.Split(new[] { '/' })[0]);
                        var day = Convert.ToInt32(getFestivals.DateInPattern.Split(new[] { '/' })[1]);
                        var year = Convert.ToInt32(getFestivals.DateInPattern.Split(new[] { '/' })[2]);
                        var datetime = Globals.DayOfWeek(new DateTime(year, month, day));

                        var festival = new FestivalsModel {
                            DateInPattern = getFestivals.DateInPattern,
                            Date = day.ToString() + ",",
                            Day = datetime.DayOfWeek.ToString().HindiDays(), 
                            Festival = getFestivals.FestivalName.Trim()
                        };
                        festivals.Add(festival);
                    }
                }
            }
            listView.ItemTemplate = CreateFestivalTemplate();
            listView.ItemsSource = festivals;
            // Gives each row 45 units of height (35+10), so for example 4 festivals make the list
            // 180 tall.
            listView.HeightRequest = (35 * festivals.Count) + (10 * festivals.Count);
        }

        /// <summary>
        /// When Globals.ClickCount has reached 2, the clicked day is stored and Panchang replaces
        /// this page. The page is removed after the push, so going back does not return to it, and
        /// this only happens for a day with data. Any other click records the day as the selection,
        /// shows a toast on Android and fills the detail frame.
        /// </summary>
        private void DayBox_OnClickDayBoxLabel(ReligiousDateDetails religiousDateDetails, int numberClick)
        {

            if (Globals.ClickCount == 2)
            {
                _numberClick = numberClick;
                _numberClickForNextMonth = numberClick;
                _religious = religiousDateDetails;
                Globals.ClickCount = 0;
                Globals.PreviousNo = numberClick;
                if (religiousDateDetails != null)
                {
                    Navigation.PushAsync(new Panchang(_religious, _DisplayStartDate, _numberClick, _numberClickForNextMonth));
                    Navigation.RemovePage(this);
                }
            }
            else
            {
                Globals.PreviousNo = numberClick;
                _numberClickForNextMonth = numberClick;
                if (Device.RuntimePlatform == "Android") { DependencyService.Get<IAndroidMethods>().ShowToastOnSingleClick(); }
                if (religiousDateDetails != null)
                {
                    // The returned task is not awaited, so the handler returns before the frame
                    // finishes updating.
                    BindData(religiousDateDetails);
                }
            }
        }

        /// <summary>
        /// Does nothing for a null entry. FullDate is split on spaces, and its first two parts are
        /// shown in swapped order for the day/month label.
        /// </summary>
        private async Task BindData(ReligiousDateDetails religiousDateDetails)
        {
            if (religiousDateDetails != null)
            {
                if (religiousDateDetails != null)
                {
                    string[] date = religiousDateDetails.FullDate.Split(' ');
                    var month = Convert.ToInt32(religiousDateDetails.DateInPattern.Split(new[] { '/' })[0]);
                    var day = Convert.ToInt32(religiousDateDetails.DateInPattern.Split(new[] { '/' })[1]);
                    var year = Convert.ToInt32(religiousDateDetails.DateInPattern.Split(new[] { '/' })[2]);
                    var datetime = Globals.DayOfWeek(new DateTime(year, month, day));
                    // Storing the key on the frame lets FrameMain_Tapped open PanchangBoxPopUp for
                    // the day currently shown.
                    FrameMain.ClassId = religiousDateDetails.DateInPattern;
                    DateLbl.Text = religiousDateDetails.Maah.Trim();
                    PakshaAndRituLbl.Text = religiousDateDetails.Paksha.Trim() + ", " + religiousDateDetails.Ritu.Trim() + ", " + religiousDateDetails.Ayan.Trim();
                    SamvataLbl.Text = religiousDateDetails.Samvata.Trim();
                    DayMonthLbl.Text = date[1] + " " + date[0];
                    YearLbl.Text = date[2];
                    string engDay = datetime.DayOfWeek.ToString();
                    DayLbl.Text = engDay.HindiDays();
                    TithiLbl.Text = religiousDateDetails.Tithi.Trim() + ", " + religiousDateDetails.Nakshatra.Trim() + ", " + religiousDateDetails.Yoga.Trim();
                    NakshtraAndYogaLbl.Text = religiousDateDetails.Suryodaya.Trim() + ", " + religiousDateDetails.Suryast.Trim() + ", "
                        + religiousDateDetails.Chandrodaya.Trim() + ", " + religiousDateDetails.Chandrast.Trim() + ", " + religiousDateDetails.SunSign.Trim() + ", " + religiousDateDetails.MoonSign.Trim() + ", " +
                        religiousDateDetails.Dinamana.Trim() + ", " + religiousDateDetails.Ratrimana.Trim();

                    // The moon image is chosen from the first word of the Tithi text.
                    MoonImg.Source = Globals.MoonNature(religiousDateDetails.Tithi.Trim().Split(' ')[0]);
                }
            }
        }

        /// <summary>
        /// Sizes the grid to the number of week rows the month needs. Here j is the count of empty
        /// cells after the last day.
        /// </summary>
        private async Task AddRowsToMonthGrid(int DaysInMonth, int OffSetDays)
        {
            MonthViewGrid.RowDefinitions.Clear();

            GridLength h = new GridLength(50, GridUnitType.Auto);
            // For example, a 31-day month starting on a Wednesday (offset 3) ends on a Friday (5),
            // so j=1 and the row count is (31+3+1)/7=5.
            Int32 j = 7 - ((int)_DisplayStartDate.AddDays(DaysInMonth - 1).DayOfWeek + 1);
            Int32 iRowCount = (DaysInMonth + OffSetDays + j) / 7;
            for (Int32 rowCount = 1; rowCount <= iRowCount; rowCount++)
            {
                RowDefinition tRow1 = new RowDefinition() { Height = h };
                MonthViewGrid.RowDefinitions.Add(tRow1);
            }
        }

        /// <summary>
        /// Assigning through the property updates _DisplayMonth and _DisplayYear. AddMonths keeps
        /// the day at 1, so the offset and date keys stay valid.
        /// </summary>
        public async Task UpdateMonth(int MonthsToAdd)
        {
            FrameMain1.IsVisible = false;
            MonthChangedEventArgs args = new MonthChangedEventArgs();
            args.OldDisplayStartDate = _DisplayStartDate;
            DisplayStartDate = _DisplayStartDate.AddMonths(MonthsToAdd);
            args.NewDisplayStartDate = _DisplayStartDate;
            // The event fires only when a handler is subscribed, and it fires before the rebuild
            // starts.
            if (DisplayMonthChanged != null)
            {
                DisplayMonthChanged(args);
            }
            await PopupNavigation.Instance.PushAsync(new LoadScreen());
            if (await BuildCalendarUI())
            {
                await PopupNavigation.Instance.PopAsync();
                FrameMain1.IsVisible = true;
            }
        }

        private async void MonthGoPrev_Clicked(object sender, EventArgs e)
        {
            // UpdateMonth is not awaited, so the handler returns while the rebuild continues.
            UpdateMonth(-1);
        }

        private async void MonthGoNext_Clicked(object sender, EventArgs e)
        {
            UpdateMonth(1);
        }

        /// <summary>
        /// Returning true stops the default back navigation in both branches. The like prompt
        /// appears only when the user has not opted out and LikeCount is at least 6; otherwise the
        /// app closes with a toast.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Applike applike = DependencyService.Get<ISQLite>().GetAppLike();
            if (!applike.IsNeverShow && applike.LikeCount >= 6)
            {
                PopupNavigation.Instance.PushAsync(new LikeAppPopUp());
            }
            else
            {
                DependencyService.Get<IAndroidMethods>().CloseAppWithToast();
            }
            return true;
        }

        /// <summary>
        /// The tapped StackLayout's ClassId is passed to PanchangPopUp as its argument.
        /// </summary>
        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            var stack = (StackLayout)sender;
            await PopupNavigation.Instance.PushAsync(new PanchangPopUp(stack.ClassId));
        }

        private async void FrameMain_Tapped(object sender, EventArgs e)
        {
            var frame = (Frame)sender;
            await PopupNavigation.Instance.PushAsync(new PanchangBoxPopUp(frame.ClassId));
        }

        private void Exit_Clicked(object sender, EventArgs e)
        {
            DependencyService.Get<IAndroidMethods>().CloseApp();
        }

        /// <summary>
        /// Loads the picker with the displayed date, then focuses it so it opens.
        /// </summary>
        private void ChooseDate_Clicked(object sender, EventArgs e)
        {
            datePicker.Date = _DisplayStartDate.Date;
            datePicker.Focus();
        }

        /// <summary>
        /// The calendar moves only when the picked month or year differs from the one displayed.
        /// For example, picking August 2021 while March 2020 is shown gives (2021-2020)*12+8-3=17
        /// months forward.
        /// </summary>
        private void datePicker_Unfocused(object sender, FocusEventArgs e)
        {
            datePicker.Unfocus();
            if (datePicker.Date.Month != _DisplayStartDate.Date.Month || datePicker.Date.Year != _DisplayStartDate.Date.Year)
            {
                var res = MonthsBetween(datePicker.Date, _DisplayStartDate.Date);
                var month = res.Item1;
                UpdateMonth(month);
            }
        }

        /// <summary>
        /// Item1 is the signed month difference from d2 to d1. Item2 is the picker's day, which the
        /// caller here does not use.
        /// </summary>
        private Tuple<int, int> MonthsBetween(
        DateTime d1,
        DateTime d2)
        {
            int months = (d1.Year - d2.Year) * 12 + d1.Month - d2.Month;

            return new Tuple<int, int>(months, datePicker.Date.Day);
        }
    }
}
