/*
 * Runs the app in-process for the tests and stands in for a user's hands on it. Start clears
 * popups and global tap state, optionally gives the app a fresh temporary database, seeds rows,
 * and then launches the main activity. Days, Day and Month build the ReligiousDateDetails rows
 * that Start writes. The remaining members reach into the running app's navigation, popups and
 * element tree to read labels and to fire taps, clicks, toolbar items, date picks and drawer rows.
 * All of this state is global, so test parallelization is turned off for the assembly.
 */
using Android.App;
using Android.Widget;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using SQLite;
using TeldaNo.Classes;
using TeldaNo.Droid;
using TeldaNo.Interfaces;
using Xamarin.Forms;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TeldaNo.Tests
{
    /// <summary>Starts the app as the device does, on a database of its own, and reads and touches its screen.</summary>
    static class Phone
    {
        /// <summary>
        /// addRows runs on the database before launch, so the app sees the seeded rows from its
        /// first page. sameDatabase keeps the previous path, so stored counters and dates carry
        /// over as on a real restart.
        /// </summary>
        public static Activity Start(Action<SQLiteConnection> addRows = null, bool sameDatabase = false)
        {
            // Popups left by a previous test would otherwise stay on the shared popup stack and be
            // taken for this test's.
            while (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAsync();
            }
            // These globals hold the day-tap count and the selected day box. Resetting them keeps
            // a tap from an earlier test from counting as the first tap of this one.
            Globals.ClickCount = 0;
            Globals.PreviousNo = 0;
            Globals.SelectedDayBoxFrame = null;
            Globals.SelectedDayBoxLabel = null;
            Globals.MonthButtonImage = null;
            Toast.Shown.Clear();
            NotificationManager.Posted.Clear();
            if (!sameDatabase)
            {
                // A new unique file per start gives each test its own database.
                Globals.DbAndroidPath = Path.Combine(Path.GetTempPath(), "teldano-" + Guid.NewGuid() + ".sqlite");
            }
            if (addRows != null)
            {
                using (var db = DependencyService.Get<ISQLite>().GetConnectionWithCreateDatabase())
                {
                    addRows(db);
                }
            }
            return ActivityLauncher.Launch(typeof(MainActivity).Assembly);
        }

        /// <summary>Replaces the sample rows with one row for each given day.</summary>
        public static Action<SQLiteConnection> Days(params ReligiousDateDetails[] days)
        {
            return db =>
            {
                // All existing rows are deleted first, so only the given days remain.
                db.Execute("DELETE FROM ReligiousDateDetails");
                for (int i = 0; i < days.Length; i++)
                {
                    // Ids are assigned 1..n in argument order. The passed objects themselves get
                    // these ids.
                    days[i].Id = i + 1;
                    db.Insert(days[i]);
                }
            };
        }

        /// <summary>A day's row with every column filled; festivals comma-separated.</summary>
        public static ReligiousDateDetails Day(DateTime date, string festivals = "")
        {
            return new ReligiousDateDetails
            {
                Year = date.Year.ToString(),
                Month = date.Month.ToString(),
                DateInPattern = date.Month + "/" + date.Day + "/" + date.Year,
                FullDate = date.ToString("MMMM").HindiMonths() + " " + date.ToString("dd") + " " + date.Year,
                Var = date.DayOfWeek.ToString().HindiDays(),
                FestivalName = festivals,
                Maah = "पौष माह ",
                Paksha = "शुक्ल पक्ष",
                Ritu = "शिशिर",
                Ayan = "उत्तरायण",
                Samvata = "विक्रम संवत 2076",
                Tithi = "षष्ठी 18:28 तक",
                Nakshatra = "पूर्वाभाद्रपद",
                Yoga = "शिव",
                Suryodaya = "07:12",
                Suryast = "17:40",
                Chandrodaya = "11:02",
                Chandrast = "23:31",
                SunSign = "धनु",
                MoonSign = "कुंभ",
                Dinamana = "10:28",
                Ratrimana = "13:32",
                Firstkaran = "तैतिल",
                RahuKalam = "12:26 - 13:44",
                Abhijit = "12:05 - 12:47",
                AnandadiYoga = "मुद्गर"
            };
        }

        public static ReligiousDateDetails[] Month(int year, int month)
        {
            // One full row per calendar day: February 2020 gives 29 rows, February 2021 gives 28.
            return Enumerable.Range(1, DateTime.DaysInMonth(year, month)).Select(d => Day(new DateTime(year, month, d))).ToArray();
        }

        public static TeldaNo.MainPage Main => (TeldaNo.MainPage)Xamarin.Forms.Application.Current.MainPage;

        /// <summary>
        /// The page on top of the drawer's detail navigation stack.
        /// </summary>
        public static Page Current => ((NavigationPage)Main.Detail).CurrentPage;

        /// <summary>
        /// The top popup, or null when the stack is empty.
        /// </summary>
        public static PopupPage Popup => PopupNavigation.Instance.PopupStack.LastOrDefault();

        public static ISQLite Database => DependencyService.Get<ISQLite>();

        /// <summary>The element and what it shows, in tree order (hidden subtrees left out).</summary>
        public static IEnumerable<Element> Visible(Element root)
        {
            // A hidden element hides its whole subtree, including itself. Tests therefore never
            // see or tap content the user could not see.
            if (root is VisualElement view && !view.IsVisible)
            {
                return Enumerable.Empty<Element>();
            }
            return new[] { root }.Concat(root.LogicalChildren.Where(c => c != null).SelectMany(Visible));
        }

        public static List<string> Texts(Element root)
        {
            return Visible(root).OfType<Label>().Select(l => l.Text).ToList();
        }

        public static T Named<T>(Element root, string name)
        {
            return root.FindByName<T>(name);
        }

        public static void Tap(View view)
        {
            // Fires the view's first tap recognizer, and throws if the view has none.
            view.GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped(view);
        }

        public static void Click(Element root, string text)
        {
            // Clicks the first visible button whose text matches exactly. Text and order therefore
            // decide which button is clicked.
            Visible(root).OfType<Button>().First(b => b.Text == text).SendClicked();
        }

        public static void Toolbar(Page page, string text)
        {
            page.ToolbarItems.First(t => t.Text == text).Activate();
        }

        public static void Pick(DatePicker picker, DateTime date)
        {
            picker.Date = date;
            // The tests expect the page to act only after the date is set and the picker then
            // loses focus, as when a user closes the dialog.
            picker.Unfocus();
        }

        /// <summary>Waits, at most 20 seconds, for what a web call or another thread brings.</summary>
        public static void WaitFor(Func<bool> condition)
        {
            var until = DateTime.UtcNow.AddSeconds(20);
            while (!condition())
            {
                // Fails the test once 20 seconds have passed. Otherwise it polls every 50 ms.
                Assert.True(DateTime.UtcNow < until, "timed out");
                Thread.Sleep(50);
            }
        }

        public static void Menu(int id)
        {
            var drawer = Visible(Main.Master).OfType<ListView>().First();
            // Drawer ids start at 1, while list rows start at 0, so id 2 taps the second row.
            drawer.NotifyRowTapped(id - 1);
        }
    }
}
