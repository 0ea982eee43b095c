/*
 * Checks what the app opens outside itself and what it exchanges with web services. Drawer links
 * and store buttons are recorded through the Xamarin.Essentials Platform.Opened event. Feedback is
 * sent to a local service, whose store file and answers decide which alert the app shows. Update
 * checks read a version from a local store page a day after the last check. Both service addresses
 * are set in Globals before each start, so the app under test uses them.
 */
using TeldaNo.Classes;
using TeldaNo.UI.Controls;
using TeldaNo.UI.Views;
using Xamarin.Forms;

namespace TeldaNo.Tests
{
    public class OutsideTests : IDisposable
    {
        /// <summary>
        /// Collects every address the app opens during one test, in the order opened.
        /// </summary>
        readonly List<string> opened = new List<string>();

        public OutsideTests()
        {
            // Opened is static, so the handler is removed in Dispose. Without that, later tests
            // would keep appending to this list.
            Xamarin.Essentials.Platform.Opened += opened.Add;
        }

        public void Dispose()
        {
            Xamarin.Essentials.Platform.Opened -= opened.Add;
        }

        const string StorePage = "http://play.google.com/store/apps/details?id=com.obralin.teldano";

        [Fact]
        public void TheDrawerLinksOpenTheirAddressesAndShare()
        {
            Phone.Start();

            // Drawer rows 4 to 9 each open exactly one address, giving six entries.
            for (int item = 4; item <= 9; item++)
            {
                Phone.Menu(item);
            }

            Assert.Equal(6, opened.Count);
            Assert.Equal("https://obralin.example/", opened[0]);
            Assert.StartsWith("https://www.youtube.com/", opened[1]);
            Assert.StartsWith("https://www.facebook.com/", opened[2]);
            Assert.StartsWith("https://play.google.com/store/apps/developer", opened[3]);
            // Row 8 shares a text that ends with the store page link, with a language parameter
            // appended.
            Assert.Contains("I liked this app", opened[4]);
            Assert.EndsWith("details?id=com.obralin.teldano&hl=en", opened[4]);
            Assert.Equal(StorePage, opened[5]);
        }

        /// <summary>Sends the message from the drawer's feedback popup; the alert that answers, as its title and message.</summary>
        static string SendFeedback(Server server, string message, string path = "/api/feedback")
        {
            // The address is set before Phone.Start so the new app instance posts there.
            Globals.FeedbackUrl = server.Address + path;
            Phone.Start();
            Phone.Menu(10);
            var page = Assert.IsType<SendFeedback>(Phone.Popup);
            Phone.Named<ExtendedEditorControl>(page, "FeedBack").Text = message;
            Phone.Click(page, "सबमिट करें");
            // Sending runs off the test thread, so the test polls until an alert popup is on top.
            Phone.WaitFor(() => Phone.Popup is AlertPopUp);
            return Phone.Named<Label>(Phone.Popup, "TitleLbl").Text + ": " + Phone.Named<Label>(Phone.Popup, "MessageLbl").Text;
        }

        [Fact]
        public void FeedbackIsSentToTheServiceWhichKeepsIt()
        {
            using (var server = new Server("FeedbackServer"))
            {
                // An empty message is refused in the app with this alert.
                Assert.Equal("Alert: Please enter the feedback first", SendFeedback(server, ""));
                Phone.Click(Phone.Popup, "ठीक है");
                // The first click closes the alert. "बंद करें" then closes the feedback popup
                // itself.
                Phone.Click(Phone.Popup, "बंद करें");
                Assert.Null(Phone.Popup);

                Assert.Equal("Success: Thanks for your Suggestion", SendFeedback(server, "कैलेंडर अच्छा है"));
                // The service keeps each accepted message as one line of its store file.
                Assert.Equal(new[] { "कैलेंडर अच्छा है" }, File.ReadAllLines(server.Store));
            }
        }

        [Fact]
        public void FeedbackThatTheServiceRefusesOrCannotReachShowsTheError()
        {
            // A service expecting another secret answers false. The app shows the generic error,
            // and nothing is written to the store file.
            var server = new Server("FeedbackServer", secret: "another secret");
            Assert.Equal("Error: Something went wrong, please try again after sometime", SendFeedback(server, "सुझाव"));
            Assert.False(File.Exists(server.Store));
            Phone.Click(Phone.Popup, "ठीक है");
            // Closing the error alert leaves the feedback popup open, so the user can try again.
            Assert.True(Assert.IsType<SendFeedback>(Phone.Popup).IsVisible);
            Assert.Equal("Error: Something went wrong, please try again after sometime", SendFeedback(server, "सुझाव", "/api/missing"));
            // Once the service is disposed, the post cannot connect. The app still shows an alert
            // whose title is "Error", and only that title is checked.
            server.Dispose();

            Assert.StartsWith("Error: ", SendFeedback(server, "सुझाव"));
        }

        static void RatePopUpOnBack(int likeCount)
        {
            // The like count is set directly, so the next back press shows the like popup.
            var like = Phone.Database.GetAppLike();
            like.LikeCount = likeCount;
            Phone.Database.UpdateAppLike(like);
            Phone.Main.SendBackButtonPressed();
            Phone.Click(Phone.Popup, "हाँ");
            Assert.IsType<RateAppPopUp>(Phone.Popup);
        }

        [Fact]
        public void TheRatePopupOpensTheStoreOrNeverAsksAgain()
        {
            Phone.Start();
            RatePopUpOnBack(6);

            // "हाँ" on the rate popup opens the store page once and closes all popups.
            Phone.Click(Phone.Popup, "हाँ");

            Assert.Null(Phone.Popup);
            Assert.Equal(new[] { StorePage }, opened);

            RatePopUpOnBack(6);
            Phone.Click(Phone.Popup, "नहीं");

            // "नहीं" on the rate popup stores IsNeverShow, so a later back press after a restart
            // shows no popup.
            Assert.True(Phone.Database.GetAppLike().IsNeverShow);
            Phone.Start(sameDatabase: true);
            Phone.Main.SendBackButtonPressed();
            Assert.Null(Phone.Popup);
        }

        /// <summary>Starts the app a day after its last update check, against a store that publishes the given version.</summary>
        static void StartNextDay(Server store)
        {
            Globals.StoreUrl = store.Address + "/store/apps/details";
            Phone.Start();
            var update = Phone.Database.GetAppUpdate();
            // ShowDate is stored in dd/MM/yyyy form. Setting it to yesterday makes the next start
            // do its daily check.
            update.ShowDate = DateTime.Now.AddDays(-1).ToString("dd/MM/yyyy");
            Phone.Database.UpdateAppUpdate(update);
            Phone.Start(sameDatabase: true);
            // The restart records today as the check date, which is what stops a second check on
            // the same day.
            Assert.Equal(DateTime.Now.ToString("dd/MM/yyyy"), Phone.Database.GetAppUpdate().ShowDate);
        }

        [Fact]
        public void ANewerVersionInTheStoreOffersTheUpdateOnceADay()
        {
            using (var store = new Server("PlayStore", "1.1"))
            {
                StartNextDay(store);
                // The version check runs in the background, so the test waits for the update
                // popup.
                Phone.WaitFor(() => Phone.Popup is UpdateAppPopUp);

                Phone.Click(Phone.Popup, "अभी अपडेट करें");

                Assert.Equal(new[] { StorePage }, opened);
                // A second start on the same day skips the check. The sleep gives any background
                // check time to show a popup before the test asserts there is none.
                Phone.Start(sameDatabase: true);
                Thread.Sleep(1000);
                Assert.Null(Phone.Popup);
            }
        }

        [Fact]
        public void TheSameVersionOrAnUnreachableStoreOffersNoUpdate()
        {
            // With the store reporting 1.0, the app is expected to see no newer version.
            var store = new Server("PlayStore", "1.0");
            StartNextDay(store);
            Thread.Sleep(1500);
            Assert.Null(Phone.Popup);
            store.Dispose();

            // The disposed store is unreachable. The check fails without any popup.
            StartNextDay(store);
            Thread.Sleep(1500);
            Assert.Null(Phone.Popup);
        }
    }
}
