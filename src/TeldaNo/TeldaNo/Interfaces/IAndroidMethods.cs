/*
 * Notification, toast and app-closing calls, which AndroidMethods implements on Android.
 */
namespace TeldaNo.Interfaces
{
    public interface IAndroidMethods
    {
        void Notification();

        void ShowToastOnSingleClick();

        void CloseAppWithToast();

        void CloseApp();
    }
}
