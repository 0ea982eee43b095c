/*
 * Shared-code handle for showing an interstitial ad; AdInterstitial implements it.
 */
namespace TeldaNo.Interfaces
{
    public interface IAdInterstitial
    {
        void ShowAd();
    }
}
