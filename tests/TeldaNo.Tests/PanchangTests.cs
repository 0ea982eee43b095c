/*
 * Checks the Panchang pages: the one opened by a double tap on a home-page day, and the daily one
 * opened from the drawer. Each page lays its data out as six section widgets in
 * stackLayoutPanchang. The helpers here read every section's labels as lists, and open rows by
 * their AutomationId. The tests check which rows appear for which filled columns, what the row and
 * header popups show, how back returns to home, and how the daily page steps and hides its arrows
 * at the ends of its data.
 */
using TeldaNo.Classes;
using TeldaNo.UI.Controls;
using TeldaNo.UI.Views;
using Xamarin.Forms;

namespace TeldaNo.Tests
{
    public class PanchangTests
    {
        /// <summary>
        /// Text each section's heading must contain, in display order.
        /// </summary>
        static readonly string[] Sections = { "का पंचांग", "सूर्य व चन्द्र", "शुभ मुहूर्त", "अशुभ मुहूर्त", "व्रत - त्यौहार - योग", "अन्य" };

        static Panchang OpenPanchang(params ReligiousDateDetails[] days)
        {
            Phone.Start(Phone.Days(days));
            var home = (Home)Phone.Current;
            Phone.Toolbar(home, "दिनांक चयन करें");
            Phone.Pick(Phone.Named<DatePicker>(home, "datePicker"), new DateTime(2020, 1, 1));
            // Only the seeded days exist in January 2020, so the first box in the grid is 1
            // January.
            var box = Phone.Named<Grid>(home, "MonthViewGrid").Children.SelectMany(w => ((Grid)w).Children).First();
            var frame = box.FindByName<Frame>("DayLabelRowBorder");
            // Two taps on the same day open the Panchang page instead of just selecting the day.
            Phone.Tap(frame);
            Phone.Tap(frame);
            return (Panchang)Phone.Current;
        }

        /// <summary>Each section's heading with the names of the rows it shows.</summary>
        static List<List<string>> SectionRows(Page page)
        {
            return Phone.Named<StackLayout>(page, "stackLayoutPanchang").Children
                .Select(section => Phone.Texts(section).Where(t => t != "-").ToList()).ToList();
        }

        static void TapRow(Page page, int section, string name)
        {
            var widget = Phone.Named<StackLayout>(page, "stackLayoutPanchang").Children[section];
            // Rows are found by AutomationId, which holds the row's name, so a hidden row cannot
            // be tapped.
            Phone.Tap(Phone.Visible(widget).OfType<StackLayout>().First(s => s.AutomationId == name));
        }

        [Fact]
        public void ThePanchangPageShowsSixSectionsAndOpensARowThenBackReturnsHome()
        {
            var panchang = OpenPanchang(Phone.Day(new DateTime(2020, 1, 1), "मार्तण्ड सप्तमी"));

            Assert.Equal("01 जनवरी", Phone.Named<Label>(panchang, "DayMonthLbl").Text);
            var sections = SectionRows(panchang);
            Assert.Equal(6, sections.Count);
            Assert.All(Sections.Zip(sections), s => Assert.Contains(s.First, s.Second[0]));
            // The inauspicious section has a single row, Rahu Kalam, with the seeded time span.
            Assert.Equal(new[] { "अशुभ मुहूर्त समय", "राहुकाल", "12:26 - 13:44" }, sections[3]);

            TapRow(panchang, 3, "राहुकाल");

            var popup = Assert.IsType<PanchangPopUp>(Phone.Popup);
            Assert.Equal(new[] { "अशुभ मुहूर्त समय", "राहुकाल", "12:26 - 13:44" },
                new[] { "MainHeadingLbl", "SubHeadingLbl", "FestivalLbl" }.Select(n => Phone.Named<Label>(popup, n).Text));
            Phone.Click(popup, "ठीक है");

            Phone.Tap(Phone.Named<Frame>(panchang, "FrameMain"));
            Assert.IsType<PanchangBoxPopUp>(Phone.Popup);
            Phone.Click(Phone.Popup, "ठीक है");

            // Back from Panchang returns to home with the month and the selected day unchanged.
            Phone.Main.SendBackButtonPressed();

            var home = Assert.IsType<Home>(Phone.Current);
            Assert.Equal("जनवरी 2020", Phone.Named<Label>(home, "MonthYearLabel").Text);
            Assert.Equal("01 जनवरी", Phone.Named<Label>(home, "DayMonthLbl").Text);
        }

        [Fact]
        public void ASectionLeavesOutTheRowsWithoutAValue()
        {
            var day = Phone.Day(new DateTime(2020, 1, 1));
            // An empty Tithi value leaves out the तिथि row. Other rows in the same section, such
            // as पक्ष, stay.
            day.Tithi = "";

            var sections = SectionRows(OpenPanchang(day));

            // With no festival seeded, the festivals section shows only the Yoga row.
            Assert.Equal(new[] { "व्रत - त्यौहार - योग", "योग", "शिव" }, sections[4]);
            Assert.DoesNotContain("तिथि", sections[0]);
            Assert.Contains("पक्ष", sections[0]);
            Assert.Equal(new[] { "शुभ मुहूर्त समय", "अभिजित मुहूर्त", "12:05 - 12:47" }, sections[2]);
        }

        [Fact]
        public void TheDailyPanchangMovesDayByDayWithinItsYears()
        {
            Phone.Start(Phone.Days(Phone.Day(new DateTime(2020, 1, 1)), Phone.Day(new DateTime(2020, 1, 2), "श्री दुर्गाष्टमी")));
            Phone.Menu(3);
            var page = Assert.IsType<DainikPanchang>(Phone.Current);
            // Before a date with data is picked, the daily page shows no sections.
            Assert.Empty(SectionRows(page));

            Phone.Toolbar(page, "दिनांक चयन करें");
            Phone.Pick(Phone.Named<DatePicker>(page, "datePicker"), new DateTime(2020, 1, 1));

            Assert.Equal("जनवरी 01 2020", Phone.Named<Label>(page, "MonthYearLabel").Text);
            // 1 January 2020 is the first seeded day, so the previous arrow is hidden.
            Assert.False(Phone.Named<Image>(page, "MonthGoPrev").IsVisible);
            Assert.Equal(6, SectionRows(page).Count);

            Phone.Tap(Phone.Named<Image>(page, "MonthGoNext"));

            Assert.Equal("जनवरी 02 2020", Phone.Named<Label>(page, "MonthYearLabel").Text);
            Assert.True(Phone.Named<Image>(page, "MonthGoPrev").IsVisible);
            // The festivals row on 2 January holds that day's festival, which opens in the popup.
            TapRow(page, 4, "व्रत - त्यौहार");
            Assert.Equal("श्री दुर्गाष्टमी", Phone.Named<Label>(Phone.Popup, "FestivalLbl").Text);
            Phone.Click(Phone.Popup, "ठीक है");
            Phone.Tap(Phone.Named<Frame>(page, "FrameMain"));
            Assert.Contains("जनवरी 02 2020, गुरुवार", Phone.Texts(Phone.Popup));
            Phone.Click(Phone.Popup, "ठीक है");

            Phone.Toolbar(page, "दिनांक चयन करें");
            Phone.Pick(Phone.Named<DatePicker>(page, "datePicker"), new DateTime(2021, 12, 31));

            // 31 December 2021 has no row in this database, so the page shows no sections and
            // hides the next arrow.
            Assert.False(Phone.Named<Image>(page, "MonthGoNext").IsVisible);
            Assert.Empty(SectionRows(page));
        }
    }
}
