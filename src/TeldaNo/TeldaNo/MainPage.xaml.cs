/*
 * Builds the side drawer's ten menu entries and routes taps on them to pages, external links,
 * sharing or a popup. The constructor fills the list, binds it to the drawer's list view and roots
 * the detail area in a navigation page holding Home. The tap handler closes the drawer and
 * switches on the tapped item's id. Those ids are the only link between an entry and its action,
 * so a new entry needs a matching case.
 */
using TeldaNo.Classes;
using TeldaNo.UI.Views;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeldaNo
{
    [DesignTimeVisible(false)]
    public partial class MainPage : MasterDetailPage
    {
        #region Properties
        /// <summary>
        /// Holds the drawer entries in display order; it is the list view's item source.
        /// </summary>
        public List<MasterPageItem> _menuList { get; set; }
        #endregion
        #region Constructor
        public MainPage()
        {
            InitializeComponent();
            // Keeps the drawer closed when the page first appears.
            this.IsPresented = false;
            // Each id set below must equal a case in Handle_ItemTapped; an id with no case just
            // closes the drawer and clears the selection.
            _menuList = new List<MasterPageItem>();
            MasterPageItem home = new MasterPageItem()
            {
                id = 1,
                Title = "होम",
                Icon = "home.png"
            };
            MasterPageItem festival = new MasterPageItem()
            {
                id = 2,
                Title = "भारतीय व्रत एवं त्यौहार",
                Icon = "Festivals.png"
            };
            MasterPageItem daily_panchang = new MasterPageItem()
            {
                id = 3,
                Title = "दैनिक पंचांग",
                Icon = "calendar.png"
            };
            MasterPageItem web = new MasterPageItem()
            {
                id = 4,
                Title = "हमारी वेबसाइट",
                Icon = "Website.png"
            };
            MasterPageItem yt = new MasterPageItem()
            {
                id = 5,
                Title = "यूट्यूब चैनल",
                Icon = "IconYoutube.png"
            };
            MasterPageItem fb = new MasterPageItem()
            {
                id = 6,
                Title = "फेसबुक पेज",
                Icon = "IconFb.png"
            };
            MasterPageItem otherApps = new MasterPageItem()
            {
                id = 7,
                Title = "अन्य ऐप्स",
                Icon = "OtherApps.png"
            };
            MasterPageItem share = new MasterPageItem()
            {
                id = 8,
                Title = "ऐप शेयर करें",
                Icon = "ShareIcon.png"
            };
            MasterPageItem rate = new MasterPageItem()
            {
                id = 9,
                Title = "रेट करें",
                Icon = "RateUs.png"
            };
            MasterPageItem feedback = new MasterPageItem()
            {
                id = 10,
                Title = "फीडबैक दें",
                Icon = "SendFeedback.png"
            };
            // Insertion order is the order shown in the drawer.
            _menuList.Add(home);
            _menuList.Add(festival);
            _menuList.Add(daily_panchang);
            _menuList.Add(web);
            _menuList.Add(yt);
            _menuList.Add(fb);
            _menuList.Add(otherApps);
            _menuList.Add(share);
            _menuList.Add(rate);
            _menuList.Add(feedback);
            // List<T> raises no change notifications, so entries added after this binding would
            // not appear in the drawer.
            navigationDrawerList.ItemsSource = _menuList;
            // Detail must stay a NavigationPage: ids 2 and 3 cast it with "as", and any other page
            // type would give null there.
            Detail = new NavigationPage(new Home());
        }
        #endregion
        #region Events
        /// <summary>
        /// Handles a tap on a drawer entry, then clears the selection so the same entry can be
        /// tapped again.
        /// </summary>
        async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The list view's items all come from _menuList, so the cast is expected to succeed.
            MasterPageItem item = e.Item as MasterPageItem;
            // Closes the drawer first so the chosen content is not hidden behind it.
            IsPresented = false;
            switch (item.id)
            {
                case 1:
                    // Replacing Detail drops every page pushed by ids 2 and 3 and starts a fresh
                    // stack at Home.
                    Detail = new NavigationPage(new Home());
                    break;
                case 2:
                    // Pushes onto the current stack, so tapping this entry twice stacks two
                    // Festivals pages.
                    await (Detail as NavigationPage).PushAsync(new Festivals());
                    break;
                case 3:
                    await (Detail as NavigationPage).PushAsync(new DainikPanchang());
                    break;
                case 4:
                    // External mode opens the system browser outside the app.
                    await Browser.OpenAsync(new Uri("https://obralin.example/"), BrowserLaunchMode.External);
                    break;
                case 5:
                    await Browser.OpenAsync(new Uri("https://www.youtube.com/channel/YOUR_CHANNEL_ID"), BrowserLaunchMode.External);
                    break;
                case 6:
                    await Browser.OpenAsync(new Uri("https://www.facebook.com/obralin"), BrowserLaunchMode.External);
                    break;
                case 7:
                    await Browser.OpenAsync(new Uri("https://play.google.com/store/apps/developer?id=Example+Apps+Pvt+Ltd"), BrowserLaunchMode.External);
                    break;
                case 8:
                    // Opens the platform share sheet with a title, message text and store link.
                    await Share.RequestAsync(new ShareTextRequest
                    {
                        Title = "Obralin Panchang in Hindi (पंचांग)",
                        Text = "I liked this app 'Obralin Panchang in Hindi (पंचांग)' for Android phones! Click on the link below to try it out" + Environment.NewLine + "URL:",
                        Uri = "https://play.google.com/store/apps/details?id=com.obralin.teldano&hl=en"
                    }); break;
                case 9:
                    // Builds the store link from this app's own package name at runtime and hands
                    // it to the OS.
                    await Launcher.OpenAsync(new Uri($"http://play.google.com/store/apps/details?id={AppInfo.PackageName}")); break;
                case 10:
                    // Shows the feedback page as an animated popup overlay instead of pushing it
                    // onto the navigation stack.
                    await PopupNavigation.Instance.PushAsync(new SendFeedback(), true); break;
            }
            ((ListView)sender).SelectedItem = null;
        }
        #endregion
    }
}
