/*
 * Drives the festivals page through the app's real start-up, on a database holding only rows from
 * November and December 2021. Each test opens that page from the drawer and steps back year by
 * year to 2021. It then taps month tiles and festival cards, and checks the labels, pictures and
 * popups that result. The tests use the shared Phone helper, so they run one at a time against its
 * global app state.
 */
using FFImageLoading.Forms;
using TeldaNo.UI.Controls;
using TeldaNo.UI.Views;
using Xamarin.Forms;

namespace TeldaNo.Tests
{
    public class FestivalsTests
    {
        /// <summary>
        /// Seeds three days. 3 November 2021 has one festival. 5 December has two festivals,
        /// followed by a trailing comma. 6 December has none. The result is a year with exactly two
        /// months that have data.
        /// </summary>
        static Festivals OpenOn2021()
        {
            Phone.Start(Phone.Days(
                Phone.Day(new DateTime(2021, 11, 3), "प्रदोष व्रत"),
                Phone.Day(new DateTime(2021, 12, 5), "श्री दुर्गाष्टमी, नया उत्सव ,"),
                Phone.Day(new DateTime(2021, 12, 6))));
            // Drawer row 2 opens the festivals page, which starts on the current year.
            Phone.Menu(2);
            var page = (Festivals)Phone.Current;
            // Taps the previous-year arrow once for each year between today's year and 2021.
            // Starting in 2024, that is three taps: 2024→2023, 2023→2022, 2022→2021.
            for (int year = DateTime.Today.Year; year > 2021; year--)
            {
                Phone.Tap(Phone.Named<Image>(page, "YearPrev"));
            }
            return page;
        }

        /// <summary>
        /// Only the cards the page currently shows count, because Visible leaves out hidden
        /// subtrees.
        /// </summary>
        static List<FestivalsWidget> Cards(Festivals page)
        {
            return Phone.Visible(Phone.Named<StackLayout>(page, "stackLayout")).OfType<FestivalsWidget>().ToList();
        }

        [Fact]
        public void TheYearShowsItsMonthsAndACardTapShowsTheFestival()
        {
            var page = OpenOn2021();

            Assert.Equal("2021", Phone.Named<Label>(page, "LblYear").Text);
            Assert.True(Phone.Named<Grid>(page, "GridMain").IsVisible);
            // Two month tiles appear because only November and December 2021 have rows.
            var months = Phone.Named<StackLayout>(page, "flexLayout").Children.Cast<MonthWidget>().ToList();
            Assert.Equal(2, months.Count);
            // On opening, the page lists the current month's cards. Only December has two
            // festivals, so the count is 2 in December and 0 otherwise.
            Assert.Equal(DateTime.Today.Month == 12 ? 2 : 0, Cards(page).Count);

            Phone.Tap(months[0].FindByName<CachedImage>("monthImage"));

            // November has one festival on one day, so exactly one card appears.
            var card = Assert.Single(Cards(page));
            Assert.Equal("प्रदोष व्रत", Phone.Named<Label>(card, "festivallbl").Text);
            Assert.Equal("PradoshFast.jpg", Phone.Named<CachedImage>(card, "FestivalImage").Source.ToString());

            Phone.Tap(Phone.Named<Frame>(card, "GridMain"));

            var popup = Assert.IsType<FestivalPopUp>(Phone.Popup);
            Assert.Equal("नवंबर 03 2021, बुधवार", Phone.Named<Label>(popup, "DatelLbl").Text);
            Assert.Equal("प्रदोष व्रत", Phone.Named<Label>(popup, "FestivalLbl").Text);
            Phone.Click(popup, "ठीक है");
            Assert.Null(Phone.Popup);
        }

        [Fact]
        public void ADaysFestivalsMakeOneCardEachWithTheirOwnPicture()
        {
            var page = OpenOn2021();

            Phone.Tap(Phone.Named<StackLayout>(page, "flexLayout").Children[1].FindByName<CachedImage>("monthImage"));

            var cards = Cards(page);
            // The trailing comma in the seeded text adds no third card. 6 December, which has no
            // festival, adds none either.
            Assert.Equal(new[] { "श्री दुर्गाष्टमी", "नया उत्सव" }, cards.Select(c => Phone.Named<Label>(c, "festivallbl").Text));
            // A known festival gets its own picture. The name that has none gets
            // CommanFestivalImgNew.jpg.
            Assert.Equal(new[] { "Durgaastami.jpg", "CommanFestivalImgNew.jpg" }, cards.Select(c => Phone.Named<CachedImage>(c, "FestivalImage").Source.ToString()));
        }
    }
}
