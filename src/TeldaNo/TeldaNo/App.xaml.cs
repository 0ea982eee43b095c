/*
 * Sets up the app at launch, in order: it prepares the SQLite database through a platform
 * dependency service and loads religious dates, festival images and links, and festivals into
 * static Globals fields. It then triggers a platform notification, checks the database version and
 * sets the main page. The upgrade step also adds one to a stored like counter on each launch
 * unless its never-show flag is set.
 */
namespace TeldaNo
{
    public partial class App : Xamarin.Forms.Application
    {
        public App()
        {
            InitializeComponent();

            // Dependency Service
            Xamarin.Forms.DependencyService.Get<TeldaNo.Interfaces.ISQLite>().GetConnectionWithCreateDatabase();
            // These loads come after the connection call, so they read from the database it
            // prepared.
            TeldaNo.Classes.Globals.GetReligiousDateDetails = Xamarin.Forms.DependencyService.Get<TeldaNo.Interfaces.ISQLite>().GetReligiousDateDetails();
            TeldaNo.Classes.Globals.GetFestivalImageAndLinkDetails = Xamarin.Forms.DependencyService.Get<TeldaNo.Interfaces.ISQLite>().GetFestivalImageAndLink();
            TeldaNo.Classes.Globals.GetFestivals = Xamarin.Forms.DependencyService.Get<TeldaNo.Interfaces.ISQLite>().GetFestivals();

            Xamarin.Forms.DependencyService.Get<TeldaNo.Interfaces.IAndroidMethods>().Notification();

            //To upgrade database
            UpgradeDB();

            MainPage = new TeldaNo.MainPage();
        }

        #region Upgrade Database

        void UpgradeDB()
        {
            // For example, a stored version of 2 against a constant of 3 upgrades, while equal
            // versions skip it.
            if (TeldaNo.Classes.Globals.GetDatabaseVersion() < TeldaNo.Classes.Globals.DATABASE_VERSION)
            {
                TeldaNo.Classes.Globals.UpgradeDB();
            }
            // Runs whether or not an upgrade happened.
            UpdateLikeAndUpdateTable();
        }

        void UpdateLikeAndUpdateTable()
        {
            TeldaNo.Classes.Applike rate = Xamarin.Forms.DependencyService.Get<TeldaNo.Interfaces.ISQLite>().GetAppLike();
            // A stored count of 4 becomes 5 on this launch, and it stops growing once IsNeverShow
            // is true.
            if (rate.IsNeverShow == false)
            {
                rate.LikeCount = rate.LikeCount + 1;
                Xamarin.Forms.DependencyService.Get<TeldaNo.Interfaces.ISQLite>().UpdateAppLike(rate);
            }
        }

        #endregion Upgrade Database

        /// <summary>
        /// All setup happens in the constructor, so start, sleep and resume do nothing.
        /// </summary>
        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
    }
}
