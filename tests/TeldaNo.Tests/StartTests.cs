/*
 * Drives the app's start-up through the Phone test helper and checks the resulting SQLite state,
 * notifications and screen. A first start seeds the religious, festival and version data, stores a
 * like count of 1 and an update date, posts a notification for today's day and shows Home. A
 * restart on the same database raises the like count unless the user chose never to show it.
 * Dropping the version table makes the stored version read as 0.
 */
using Android.App;
using SQLite;
using TeldaNo.Classes;
using TeldaNo.UI.Views;
using Xamarin.Forms;

namespace TeldaNo.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartCreatesTheDatabaseCountsTheStartAndShowsHome()
        {
            // Today's entry carries a festival name that the notification text must contain. The
            // 2020 entry makes two days in total, hence the count of 2.
            var today = Phone.Day(DateTime.Today, "श्री दुर्गाष्टमी");
            Phone.Start(Phone.Days(today, Phone.Day(new DateTime(2020, 1, 1))));

            Assert.Equal(2, Globals.GetReligiousDateDetails.Count);
            Assert.NotEmpty(Globals.GetFestivalImageAndLinkDetails);
            Assert.NotEmpty(Globals.GetFestivals);
            Assert.Equal(1, Phone.Database.GetVersionInfo().Version);
            Assert.Equal(1, Phone.Database.GetAppLike().LikeCount);
            // The update row stores the start date as a dd/MM/yyyy string.
            Assert.Equal(DateTime.Now.ToString("dd/MM/yyyy"), Phone.Database.GetAppUpdate().ShowDate);
            var notification = Assert.Single(NotificationManager.Posted);
            Assert.Equal(today.FullDate, notification.Title);
            Assert.Contains("श्री दुर्गाष्टमी", notification.Text);
            Assert.Equal(10, Phone.Visible(Phone.Main.Master).OfType<ListView>().Single().ItemsSource.Cast<MasterPageItem>().Count());
            Assert.IsType<Home>(Phone.Current);

            // Restarting on the kept database counts a second start, so LikeCount goes from 1 to
            // 2.
            Phone.Start(sameDatabase: true);

            Assert.Equal(2, Phone.Database.GetAppLike().LikeCount);
        }

        [Fact]
        public void TheUpgradeRunsOnceAndANeverShowLikeIsNotCounted()
        {
            // The only day given is not today, so no notification is expected.
            Phone.Start(Phone.Days(Phone.Day(new DateTime(2020, 1, 1))));
            Assert.Empty(NotificationManager.Posted);
            var like = Phone.Database.GetAppLike();
            like.IsNeverShow = true;
            Phone.Database.UpdateAppLike(like);

            // With IsNeverShow set, this restart leaves LikeCount at 1 and adds no second version
            // or update row.
            Phone.Start(sameDatabase: true);

            using (var db = new SQLiteConnection(Globals.DbAndroidPath))
            {
                Assert.Equal(1, db.Table<VersionInfo>().Count());
                Assert.Equal(1, db.Table<AppUpdate>().Count());
                Assert.Equal(1, db.Table<Applike>().Single().LikeCount);
            }
        }

        [Fact]
        public void WithoutAVersionTableTheVersionIsZeroAndTheTableIsCreated()
        {
            Phone.Start();
            using (var db = new SQLiteConnection(Globals.DbAndroidPath))
            {
                // Dropping the version table after start makes GetDatabaseVersion report 0, and
                // GetVersionInfo then finds no row.
                db.DropTable<VersionInfo>();
            }

            Assert.Equal(0, Globals.GetDatabaseVersion());
            Assert.Null(Phone.Database.GetVersionInfo());
        }
    }
}
