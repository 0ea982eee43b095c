// Stand-in for Xamarin.Essentials (not served here): app info from the Android manifest, the machine's real network state,
// and the browser, launcher and share sheet, which hand what they open to the device (Platform.Opened).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        /// <summary>Raised with each address or text that the app opens outside itself.</summary>
        public static event Action<string> Opened;

        internal static Task Open(string what)
        {
            Opened?.Invoke(what);
            return Task.CompletedTask;
        }
    }

    public static class AppInfo
    {
        /// <summary>
        /// Reads the manifest file from the app's folder, where Xamarin.Essentials asks Android's
        /// package manager; First throws when neither file exists.
        /// </summary>
        static readonly Lazy<XElement> Manifest = new Lazy<XElement>(() => XDocument.Load(
            new[] { "AndroidManifest.xml", "Properties/AndroidManifest.xml" }.Select(f => Path.Combine(AppContext.BaseDirectory, f)).First(File.Exists)).Root);

        public static string PackageName => (string)Manifest.Value.Attribute("package");

        public static string VersionString => (string)Manifest.Value.Attribute((XNamespace)"http://schemas.android.com/apk/res/android" + "versionName");
    }

    public enum NetworkAccess
    {
        None,
        Internet
    }

    public enum ConnectionProfile
    {
        Ethernet,
        WiFi
    }

    public static class Connectivity
    {
        static IEnumerable<NetworkInterface> Up => NetworkInterface.GetAllNetworkInterfaces()
            .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);

        /// <summary>
        /// Any non-loopback interface that is up counts as Internet here, with no check that the
        /// internet is reachable.
        /// </summary>
        public static NetworkAccess NetworkAccess => Up.Any() ? NetworkAccess.Internet : NetworkAccess.None;

        public static IEnumerable<ConnectionProfile> ConnectionProfiles => Up
            .Select(n => n.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 ? ConnectionProfile.WiFi : ConnectionProfile.Ethernet).Distinct().ToList();
    }

    public enum BrowserLaunchMode
    {
        External
    }

    public static class Browser
    {
        /// <summary>
        /// Only raises Platform.Opened and ignores launchMode, where Xamarin.Essentials starts an
        /// Android activity.
        /// </summary>
        public static Task OpenAsync(Uri uri, BrowserLaunchMode launchMode)
        {
            return Platform.Open(uri.ToString());
        }
    }

    public static class Launcher
    {
        public static Task OpenAsync(Uri uri)
        {
            return Platform.Open(uri.ToString());
        }

        public static Task OpenAsync(string uri)
        {
            return Platform.Open(uri);
        }
    }

    public class ShareTextRequest
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public string Uri { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareTextRequest request)
        {
            return Platform.Open(request.Text + " " + request.Uri);
        }
    }
}
