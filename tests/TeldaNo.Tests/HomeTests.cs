/*
 * Checks the home page's month calendar and the app's back-button rules. The calendar tests seed
 * January and February 2020 plus December 2021, pick a month through the toolbar's date picker,
 * and read the grid of day boxes, the header labels and the month's festival list. They then tap
 * days, arrows, headers and rows and check which page or popup follows. The back-button tests
 * restart the app on the same database so the stored start count reaches six. They then check
 * which of the like, rate and feedback popups appears, and what the stored like record holds
 * afterwards.
 */
using Android.App;
using Android.Widget;
using TeldaNo.Classes;
using TeldaNo.UI.Controls;
using TeldaNo.UI.Views;
using TeldaNo.ViewModel;
using Xamarin.Forms;

namespace TeldaNo.Tests
{
    public class HomeTests
    {
        /// <summary>
        /// Festival text for 1 January. Several tests compare the list row and the popup against
        /// this exact string.
        /// </summary>
        const string January1Festivals = "जनवरी (2020 ई) मास आरंभ, मार्तण्ड सप्तमी";

        static Home StartOnJanuary2020()
        {
            // Only 1 January and 6 January get festivals, so January's list has exactly two rows.
            var january = Phone.Month(2020, 1);
            january[0].FestivalName = January1Festivals;
            january[5].FestivalName = "पुत्रदा एकादशी";
            // December 2021 is seeded so that the last month with data can be reached by the
            // picker.
            Phone.Start(Phone.Days(january.Concat(Phone.Month(2020, 2)).Concat(Phone.Month(2021, 12)).ToArray()));
            var home = (Home)Phone.Current;
            ShowMonth(home, new DateTime(2020, 1, 15));
            return home;
        }

        static void ShowMonth(Home home, DateTime date)
        {
            // The date picker is reached through the toolbar item "दिनांक चयन करें". The pick
            // takes effect in Phone.Pick.
            Phone.Toolbar(home, "दिनांक चयन करें");
            Phone.Pick(Phone.Named<DatePicker>(home, "datePicker"), date);
        }

        static List<DayBoxWidget> DayBoxes(Home home)
        {
            // The month grid holds one WeekOfDaysControls per week. Each of those holds that
            // week's DayBoxWidgets, so flattening gives the days in order.
            return Phone.Named<Grid>(home, "MonthViewGrid").Children.SelectMany(week => ((WeekOfDaysControls)week).Children).Cast<DayBoxWidget>().ToList();
        }

        static void TapDay(Home home, int day)
        {
            // The list is in day order, so day n sits at index n - 1.
            Phone.Tap(DayBoxes(home)[day - 1].FindByName<Frame>("DayLabelRowBorder"));
        }

        static string Text(Element page, string name)
        {
            return Phone.Named<Label>(page, name).Text;
        }

        [Fact]
        public void TheMonthShowsItsDaysUnderTheirWeekdaysTheHeaderAndTheFestivals()
        {
            var home = StartOnJanuary2020();

            Assert.Equal("जनवरी 2020", Text(home, "MonthYearLabel"));
            var boxes = DayBoxes(home);
            Assert.Equal(31, boxes.Count);
            // 1 January 2020 is a Wednesday, and columns run from Sunday = 1 to Saturday = 7. Days
            // 1–4 therefore fill columns 4–7 of week row 0, and day 5 (a Sunday) starts row 1 at
            // column 1.
            Assert.Equal(new[] { 4, 5, 6, 7, 1 }, boxes.Take(5).Select(b => Grid.GetColumn(b)));
            Assert.Equal(new[] { 0, 0, 0, 0, 1 }, boxes.Take(5).Select(b => Grid.GetRow(b.Parent)));
            Assert.Equal("31", boxes[30].FindByName<Label>("DayNumberLabel").Text);
            // After a month is picked, the header shows today's day of the month in January, not
            // the picked 15th.
            var shown = new DateTime(2020, 1, DateTime.Today.Day);
            Assert.Equal(shown.ToString("dd") + " जनवरी", Text(home, "DayMonthLbl"));
            Assert.Equal(shown.DayOfWeek.ToString().HindiDays(), Text(home, "DayLbl"));
            Assert.Equal("षष्ठी 18:28 तक, पूर्वाभाद्रपद, शिव", Text(home, "TithiLbl"));
            Assert.Equal("Shashthi.png", Phone.Named<Image>(home, "MoonImg").Source.ToString());
            Assert.Equal("जनवरी माह के व्रत एवं त्यौहार", Text(home, "LblMonthFestival"));
            var rows = Phone.Named<ListView>(home, "listView").LogicalChildren.ToList();
            Assert.Equal(2, rows.Count);
            // A row's labels read in this order: the day with a comma, the weekday, a dash
            // separator, then the festival text.
            Assert.Equal(new[] { "1,", "बुधवार", "-", January1Festivals }, Phone.Texts(rows[0]));
            Assert.Equal("6,", Phone.Texts(rows[1])[0]);
        }

        [Fact]
        public void OnlyJanuary2020ToDecember2021HaveAGridAndArrows()
        {
            var home = StartOnJanuary2020();
            // January 2020 is the first month with a grid, so its previous arrow is hidden.
            Assert.False(Phone.Named<ImageButton>(home, "MonthGoPrev").IsVisible);

            ShowMonth(home, new DateTime(2021, 12, 1));

            Assert.Equal("दिसंबर 2021", Text(home, "MonthYearLabel"));
            Assert.False(Phone.Named<ImageButton>(home, "MonthGoNext").IsVisible);
            Assert.True(Phone.Named<ImageButton>(home, "MonthGoPrev").IsVisible);

            // A fresh database keeps its own sample rows. The test expects the month this start
            // shows to get no day boxes.
            Phone.Start();

            Assert.Empty(Phone.Named<Grid>(Phone.Current, "MonthViewGrid").Children);
        }

        [Fact]
        public void TheArrowsRebuildTheMonthWithLeapFebruary()
        {
            var home = StartOnJanuary2020();

            Phone.Named<ImageButton>(home, "MonthGoNext").SendClicked();

            Assert.Equal("फरवरी 2020", Text(home, "MonthYearLabel"));
            var boxes = DayBoxes(home);
            Assert.Equal(29, boxes.Count);
            // 1 February 2020 is a Saturday, so the first box sits in column 7. The leap year
            // gives February 29 boxes.
            Assert.Equal(7, Grid.GetColumn(boxes[0]));
            Assert.Equal("फरवरी माह के व्रत एवं त्यौहार", Text(home, "LblMonthFestival"));
            Assert.Empty(Phone.Named<ListView>(home, "listView").LogicalChildren);

            Phone.Named<ImageButton>(home, "MonthGoPrev").SendClicked();

            Assert.Equal("जनवरी 2020", Text(home, "MonthYearLabel"));
            Assert.Equal(2, Phone.Named<ListView>(home, "listView").LogicalChildren.Count());
            // February 2021 is not a leap month, so the rebuilt grid has 28 boxes.
            ShowMonth(home, new DateTime(2021, 2, 1));
            Assert.Equal(28, DayBoxes(home).Count);
        }

        [Fact]
        public void PickingADateInTheSameMonthKeepsTheMonth()
        {
            var home = StartOnJanuary2020();
            TapDay(home, 20);

            // Picking another date in the month already shown rebuilds nothing. The selected day
            // 20 and the 31 boxes both stay.
            ShowMonth(home, new DateTime(2020, 1, 3));

            Assert.Equal("20 जनवरी", Text(home, "DayMonthLbl"));
            Assert.Equal(31, DayBoxes(home).Count);
        }

        [Fact]
        public void OneTapShowsTheDayAndASecondOpensItsPanchang()
        {
            var home = StartOnJanuary2020();

            TapDay(home, 5);

            Assert.Equal("05 जनवरी", Text(home, "DayMonthLbl"));
            // The first tap selects the day and shows one toast instead of leaving the page.
            Assert.Single(Toast.Shown);
            Assert.Same(home, Phone.Current);

            TapDay(home, 5);

            var panchang = Assert.IsType<Panchang>(Phone.Current);
            // The Panchang page replaces the home page on the navigation stack rather than being
            // pushed on top of it.
            Assert.Single(((NavigationPage)Phone.Main.Detail).NavigationStack);
            Assert.Equal("05 जनवरी", Text(panchang, "DayMonthLbl"));
        }

        [Fact]
        public void ATapOnAnotherDayStartsTheCountAgain()
        {
            var home = StartOnJanuary2020();

            TapDay(home, 5);
            // Tapping a different day resets the tap count, so the next tap on day 6 counts as its
            // first, not its second.
            TapDay(home, 6);

            Assert.Same(home, Phone.Current);
            Assert.Equal("06 जनवरी", Text(home, "DayMonthLbl"));

            TapDay(home, 6);

            Assert.IsType<Panchang>(Phone.Current);
        }

        [Fact]
        public void TheHeaderTapShowsTheDaysPanchangUntilClosed()
        {
            var home = StartOnJanuary2020();
            TapDay(home, 1);

            // FrameMain is the selected day's header, and tapping it opens the full day popup.
            Phone.Tap(Phone.Named<Frame>(home, "FrameMain"));

            var popup = Assert.IsType<PanchangBoxPopUp>(Phone.Popup);
            var texts = Phone.Texts(popup);
            Assert.Contains("जनवरी 01 2020, बुधवार", texts);
            Assert.Contains("पौष माह", texts);
            Assert.Contains("07:12", texts);
            Assert.Contains("विक्रम संवत 2076", texts);

            Phone.Click(popup, "ठीक है");

            Assert.Null(Phone.Popup);
        }

        [Fact]
        public void AFestivalRowTapListsThatDatesFestivals()
        {
            var home = StartOnJanuary2020();
            var row = Phone.Named<ListView>(home, "listView").LogicalChildren.First();

            // Of a row's stacks, only FestivalsStack carries the tap that opens the popup.
            Phone.Tap(Phone.Visible(row).OfType<StackLayout>().First(s => s.StyleId == "FestivalsStack"));

            var popup = Assert.IsType<PanchangPopUp>(Phone.Popup);
            Assert.Equal("जनवरी माह के व्रत एवं त्यौहार", Text(popup, "MainHeadingLbl"));
            Assert.Equal(January1Festivals, Text(popup, "FestivalLbl"));
            Phone.Click(popup, "ठीक है");
            Assert.Null(Phone.Popup);
        }

        [Fact]
        public void BackClosesTheAppUntilTheSixthStartThenAsksForALike()
        {
            // On a first start the back button finishes the activity and shows one toast.
            var activity = Phone.Start();
            Phone.Main.SendBackButtonPressed();
            Assert.True(activity.IsFinishing);
            Assert.Single(Toast.Shown);

            // Starts 2 to 6 reuse the database, so the stored start count reaches six before the
            // next back press.
            for (int start = 2; start <= 6; start++)
            {
                activity = Phone.Start(sameDatabase: true);
            }
            Phone.Main.SendBackButtonPressed();

            Assert.False(activity.IsFinishing);
            Phone.Click(Assert.IsType<LikeAppPopUp>(Phone.Popup), "हाँ");
            Assert.IsType<RateAppPopUp>(Phone.Popup);
            // Answering "हाँ" moves on to the rate popup and sets the stored count back to 0.
            Assert.Equal(0, Phone.Database.GetAppLike().LikeCount);
        }

        [Fact]
        public void TheLikePopupsNoAsksForFeedbackAndLaterJustCloses()
        {
            // SixthStart puts the stored count at six, so the back press opens the like popup.
            var like = SixthStart();
            Phone.Main.SendBackButtonPressed();
            Phone.Click(Phone.Popup, "नहीं");
            Assert.IsType<SendFeedback>(Phone.Popup);

            // The count is raised again so that the next back press shows the like popup once
            // more.
            like.LikeCount = 6;
            Phone.Database.UpdateAppLike(like);
            Phone.Main.SendBackButtonPressed();
            Phone.Click(Phone.Popup, "बाद में सोचेंगे");
            // "बाद में सोचेंगे" only closes the like popup. The feedback popup seen here is the
            // one still open from the "नहीं" answer.
            Assert.IsType<SendFeedback>(Phone.Popup);
            Assert.Equal(0, Phone.Database.GetAppLike().LikeCount);
        }

        [Fact]
        public void NeverShowClosesTheAppEvenAfterManyStarts()
        {
            var like = SixthStart();
            // IsNeverShow overrides the count, so back closes the app as on a first start.
            like.IsNeverShow = true;
            Phone.Database.UpdateAppLike(like);

            Phone.Main.SendBackButtonPressed();

            Assert.Null(Phone.Popup);
            Assert.Single(Toast.Shown);
        }

        static Applike SixthStart()
        {
            Phone.Start();
            var like = Phone.Database.GetAppLike();
            // Stores five starts, so the restart that follows is counted as the sixth.
            like.LikeCount = 5;
            Phone.Database.UpdateAppLike(like);
            Phone.Start(sameDatabase: true);
            return Phone.Database.GetAppLike();
        }

        [Fact]
        public void ExitClosesTheApp()
        {
            var activity = Phone.Start();

            Phone.Toolbar(Phone.Current, "एग्जिट करें");

            Assert.True(activity.IsFinishing);
        }

        [Fact]
        public void Home1ShowsItsViewModelsDate()
        {
            Phone.Start();

            var page = new Home1();

            // The picker's date is expected to be the view model's date, capped at the picker's
            // MaxDate.
            var picker = Phone.Visible(page).OfType<MonthYearPickerView>().Single();
            var date = ((Home1ViewModel)page.BindingContext).Date;
            Assert.Equal(date > picker.MaxDate ? picker.MaxDate : date, picker.Date);
        }
    }
}
