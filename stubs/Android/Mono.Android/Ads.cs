// Stand-in for the Google Mobile Ads SDK (Xamarin.GooglePlayServices.Ads, not served here): no ad network, so no ad loads or shows.
using Android.Content;

namespace Android.Gms.Ads
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class InterstitialAd
    {
        public InterstitialAd(Context context)
        {
        }

        public string AdUnitId { get; set; }
        public bool IsLoaded { get; private set; }

        /// <summary>
        /// Nothing loads here, so IsLoaded stays false; the SDK loads an ad and sets it true.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
        }

        public void Show()
        {
        }
    }
}
