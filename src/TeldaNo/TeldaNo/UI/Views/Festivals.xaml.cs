/*
 * Shows religious festivals on a Xamarin.Forms page, one year at a time, with a widget for each
 * month. The constructor starts from the current year and month, sets the year arrows and calls
 * Load. Load shows a loading popup while Bind builds month widgets from
 * Globals.GetReligiousDateDetails for _year and fills the festival list for the month matching
 * _month. Clicking a month rebuilds that list from the clicked month's details, and clicking a
 * festival opens a FestivalPopUp. The arrows and month clicks change _year and _month, which the
 * next Bind reads.
 */
using TeldaNo.Classes;
using TeldaNo.UI.Controls;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeldaNo.UI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Festivals : ContentPage
    {
        /// <summary>
        /// _year is matched as a string against each detail's Year; _month picks the month whose
        /// festivals are listed automatically after each Bind.
        /// </summary>
        int _year;
        int _month;
        internal DateTime _DisplayStartDate = DateTime.Now;
        public Festivals()
        {
            InitializeComponent();
            _year = _DisplayStartDate.Year;
            _month = _DisplayStartDate.Month;
            HandleControl();
            Load();
           

        }
        #region Year
        public async void Load()
        {

            // Only 2020 and 2021 have cases, and they are identical; for any other year Load
            // changes nothing on screen.
            switch (_year)
            {
                case 2020:
                    {
                        LblYear.Text = _year.ToString();
                        await PopupNavigation.Instance.PushAsync(new LoadScreen(), true);

                        // The loading popup is popped and GridMain shown only when Bind returns
                        // true, which the code below always does.
                        if (await Bind())
                        {
                            await PopupNavigation.Instance.PopAsync(true);
                            GridMain.IsVisible = true;
                        }
                        break;
                    }
                case 2021:
                    {
                        LblYear.Text = _year.ToString();
                        await PopupNavigation.Instance.PushAsync(new LoadScreen(), true);

                        if (await Bind())
                        {
                            await PopupNavigation.Instance.PopAsync(true);
                            GridMain.IsVisible = true;
                        }
                        break;
                    }

            }
        }
        public async Task<bool> Bind()
        {
            List<MonthModel> months = new List<MonthModel>();
            for (int i = 1; i <= 12; i++)
            {
                // Month and Year are strings, so the match uses i.ToString(): month 3 matches "3"
                // but not "03".
                List<ReligiousDateDetails> items = Globals.GetReligiousDateDetails.Where(x => x.Month == i.ToString() && x.Year == _year.ToString()).ToList();
                // Months with no entries get no widget, so the layout can hold fewer than twelve.
                if (items.Count > 0)
                {
                    var (month, img1, img2) = Globals.GetMonth(i.ToString());
                    MonthModel model = new MonthModel()
                    {
                        MonthInNumber = i.ToString(),
                        Year = (items.Where(p => p.Month == i.ToString()).Select(p => p.Year)).FirstOrDefault(),
                        MonthName = month,
                        MonthImageNormal = img1,
                        MonthImageHover = img2,
                        ReligiousDateDetails = items.ToList()
                    };
                    months.Add(model);
                }
            }
            // Clearing first keeps the previous year's widgets from piling up when the year
            // changes.
            flexLayout.Children.Clear();
            months.ForEach(item =>
            {
                MonthWidget monthWidget = new MonthWidget(item);
                monthWidget.Bind(item, _month, _year);
                monthWidget.OnMonthClick += MonthWidget_OnMonthClick;
                flexLayout.Children.Add(monthWidget);
                // Only the widget for _month in _year fills the list; for example, going from 2020
                // to 2021 with _month 5 shows May 2021 if it has entries, otherwise the list keeps
                // its earlier content.
                if (_month == Convert.ToInt32(item.MonthInNumber) && _year == Convert.ToInt32(item.Year))
                {
                    BuildCurrentMonthFestivals(item);
                }

            });
            return true;
        }
        #endregion

        #region Month Festivals
        /// <summary>
        /// The list is hidden while it is rebuilt, then shown again after the loading popup is
        /// popped.
        /// </summary>
        public async void MonthWidget_OnMonthClick(MonthModel monthModel)
        {
            stackLayout.IsVisible = false;
            await PopupNavigation.Instance.PushAsync(new LoadScreen(), true);

            if (await BuildCurrentMonthFestivalsOnClick(monthModel))
            {
                await PopupNavigation.Instance.PopAsync(true);
                stackLayout.IsVisible = true;
            }
        }
        public async Task<bool> BuildCurrentMonthFestivalsOnClick(MonthModel month)
        {
            // Storing the clicked month makes it the month auto-listed when the year is changed
            // and Bind runs again.
            _month = Convert.ToInt32(month.MonthInNumber);
            await BindFestivalsOnClick(month);
            return true;
        }
        public async Task<bool> BindFestivalsOnClick(MonthModel monthModel)
        {
            stackLayout.Children.Clear();
            monthModel.ReligiousDateDetails.ForEach(item =>
            {
                if (!string.IsNullOrEmpty(item.FestivalName))
                {
                    // FestivalName holds comma-separated names; "A, B," splits into "A", " B" and
                    // "", and the empty or blank piece is skipped below.
                    List<string> festivalNames = item.FestivalName.Trim().Split(',').ToList();
                    festivalNames.ForEach(festivalName =>
                    {
                        if (!string.IsNullOrEmpty(festivalName) && !string.IsNullOrWhiteSpace(festivalName))
                        {
                            // The name is trimmed only for the image lookup; the widget receives
                            // the untrimmed piece.
                            var festivalImage = Globals.GetFestivalImageAndLinkDetails.Where(x => x.FestivalName == festivalName.Trim()).FirstOrDefault();
                            FestivalsWidget festivalsWidget = new FestivalsWidget(item.DateInPattern,festivalName);
                            // When no image entry matches the name, a shared default image is
                            // used.
                            festivalsWidget.Bind(item, festivalName, festivalImage != null ? festivalImage.ImageSource : "CommanFestivalImgNew.jpg");
                            festivalsWidget.OnClickData += FestivalsWidget_OnClickData;
                            stackLayout.Children.Add(festivalsWidget);
                        }
                    });
                }
            });
            return true;
        }
       
        /// <summary>
        /// Called from Bind's loop without awaiting; BindFestivals has no awaits, so the list is
        /// filled before the loop goes on.
        /// </summary>
        public async void BuildCurrentMonthFestivals(MonthModel month)
        {
            _month = Convert.ToInt32(month.MonthInNumber);
            await BindFestivals(month);
        }
        /// <summary>
        /// Builds the same list as BindFestivalsOnClick, but returns no result.
        /// </summary>
        public async Task BindFestivals(MonthModel monthModel)
        {
            stackLayout.Children.Clear();
            monthModel.ReligiousDateDetails.ForEach(item =>
            {
                if (!string.IsNullOrEmpty(item.FestivalName))
                {
                    List<string> festivalNames = item.FestivalName.Trim().Split(',').ToList();
                    festivalNames.ForEach(festivalName =>
                    {
                        if (!string.IsNullOrEmpty(festivalName) && !string.IsNullOrWhiteSpace(festivalName))
                        {
                            var festivalImage = Globals.GetFestivalImageAndLinkDetails.Where(x => x.FestivalName == festivalName.Trim()).FirstOrDefault();
                            FestivalsWidget festivalsWidget = new FestivalsWidget(item.DateInPattern,festivalName);
                            festivalsWidget.Bind(item, festivalName, festivalImage !=null ?festivalImage.ImageSource : "CommanFestivalImgNew.jpg");
                            festivalsWidget.OnClickData += FestivalsWidget_OnClickData;
                            stackLayout.Children.Add(festivalsWidget);
                        }
                    });
                }
            });
        }
        private async void FestivalsWidget_OnClickData(string date, string festival)
        {
            // The popup gets the date and festival name that the widget raised with its event.
            await PopupNavigation.Instance.PushAsync(new FestivalPopUp(date, festival), true);
        }
        #endregion

        #region Next/Prev Clicks
        private void YearPrev_Clicked(object sender, EventArgs e)
        {
            // No bound check here; HandleControl disables this arrow once the year reaches 2020.
            _year--;
            HandleControl();
            Load();
        }

        private void YearNext_Clicked(object sender, EventArgs e)
        {
            // No bound check here; HandleControl disables this arrow once the year reaches 2021.
            _year++;
            HandleControl();
            Load();    

        }

        private void HandleControl()
        {
            // Only 2020 and 2021 set the arrows: at 2020 the previous arrow is disabled with its
            // dimmed icon, and at 2021 the next arrow is. Any other year leaves both arrows as
            // they were.
            if (_year == 2020)
            {
                YearPrev.IsEnabled = false;
                YearPrev.Source = "prevIconD.png";
                YearNext.IsEnabled = true;
                YearNext.Source = "nextIcon.png";
            }
            else if (_year == 2021)
            {
                YearPrev.IsEnabled = true;
                YearPrev.Source = "prevIcon.png";
                YearNext.IsEnabled = false;
                YearNext.Source = "nextIconD.png";
            }
        }
        #endregion
    }
}
