/*
 * Gives the shared code an interstitial ad through DependencyService. The constructor starts the
 * first load, and ShowAd shows the ad only once it has loaded.
 */
using Android.Gms.Ads;
using TeldaNo.Interfaces;
using Xamarin.Forms;

[assembly: Dependency(typeof(TeldaNo.Droid.AdInterstitial))]
namespace TeldaNo.Droid
{
    public class AdInterstitial : IAdInterstitial
    {
        readonly InterstitialAd interstitialAd;

        public AdInterstitial()
        {
            interstitialAd = new InterstitialAd(Android.App.Application.Context);
            interstitialAd.AdUnitId = "ca-app-pub-3940256099942544/1033173712";
            LoadAd();
        }

        void LoadAd()
        {
            interstitialAd.LoadAd(new AdRequest.Builder().Build());
        }

        public void ShowAd()
        {
            if (interstitialAd.IsLoaded)
            {
                interstitialAd.Show();
            }
            // Loads again after every call, whether an ad showed or not, so the next ShowAd has a
            // new ad.
            LoadAd();
        }
    }
}
