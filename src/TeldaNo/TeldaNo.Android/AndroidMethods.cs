/*
 * Carries out the Android side of IAndroidMethods, which the shared code finds through
 * DependencyService. It posts a status-bar notification built from today's row in the shared list
 * Globals.GetReligiousDateDetails, shows two fixed Hindi toasts, and closes the app through the
 * activity that MainActivity keeps in Current. The notification needs that list filled before it
 * is called, and when no row has today's date it posts nothing.
 */
using System;
using System.Globalization;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using TeldaNo.Classes;
using TeldaNo.Interfaces;
using Xamarin.Forms;

[assembly: Dependency(typeof(TeldaNo.Droid.AndroidMethods))]
namespace TeldaNo.Droid
{
    public class AndroidMethods : IAndroidMethods
    {
        /// <summary>
        /// Posting again with the same id replaces the earlier notification instead of adding a
        /// second one.
        /// </summary>
        const int NotificationId = 1000;
        const string ChannelId = "panchang";

        /// <summary>Posts today's पंचांग (date, tithi, festivals), when today has a row.</summary>
        public void Notification()
        {
            // Builds text in the DateInPattern form, with month and day written without leading
            // zeros: month 1, day 5 gives "1/5/" followed by the four-digit year. InvariantCulture
            // keeps the digits and the "/" separator the same whatever the phone's locale is.
            string today = DateTime.Today.ToString("M/d/yyyy", CultureInfo.InvariantCulture);
            var day = Globals.GetReligiousDateDetails.FirstOrDefault(x => x.DateInPattern == today);
            if (day == null)
            {
                return;
            }
            // Tithi always comes first, and a festival is added after a comma only when there is
            // one, giving either "tithi" or "tithi, festival".
            string text = day.Tithi.Trim();
            if (!string.IsNullOrWhiteSpace(day.FestivalName))
            {
                text += ", " + day.FestivalName.Trim();
            }
            var context = Android.App.Application.Context;
            var manager = (NotificationManager)context.GetSystemService(Context.NotificationService);
            var builder = new Android.App.Notification.Builder(context);
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                // From Android 8.0 the system drops a notification that is not in a channel of the app.
                manager.CreateNotificationChannel(new NotificationChannel(ChannelId, "आज का पंचांग", NotificationImportance.Default));
                builder = new Android.App.Notification.Builder(context, ChannelId);
            }
            var notification = builder
                .SetContentTitle(day.FullDate.Trim())
                .SetContentText(text)
                .SetSmallIcon(Resource.Mipmap.icon)
                .Build();
            manager.Notify(NotificationId, notification);
        }

        public void ShowToastOnSingleClick()
        {
            Toast.MakeText(Android.App.Application.Context, "पूरा पंचांग देखने के लिए दिनांक पर दोबारा क्लिक करें", ToastLength.Short).Show();
        }

        public void CloseAppWithToast()
        {
            Toast.MakeText(Android.App.Application.Context, "ऐप का उपयोग करने के लिए धन्यवाद", ToastLength.Short).Show();
            // The toast uses the application context, so it does not depend on the activity that
            // CloseApp then finishes.
            CloseApp();
        }

        public void CloseApp()
        {
            // If OnCreate has not yet stored the activity, Current is null and nothing closes;
            // otherwise FinishAffinity finishes this activity together with the ones below it in
            // its task.
            MainActivity.Current?.FinishAffinity();
        }
    }
}
