using System;
using System.Globalization;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Widget;
using TeldaNo.Classes;
using TeldaNo.Interfaces;
using Xamarin.Forms;

[assembly: Dependency(typeof(TeldaNo.Droid.AndroidMethods))]
namespace TeldaNo.Droid
{
    public class AndroidMethods : IAndroidMethods
    {
        const int NotificationId = 1000;

        /// <summary>Posts today's पंचांग (date, tithi, festivals), when today has a row.</summary>
        public void Notification()
        {
            string today = DateTime.Today.ToString("M/d/yyyy", CultureInfo.InvariantCulture);
            var day = Globals.GetReligiousDateDetails.FirstOrDefault(x => x.DateInPattern == today);
            if (day == null)
            {
                return;
            }
            string text = day.Tithi.Trim();
            if (!string.IsNullOrWhiteSpace(day.FestivalName))
            {
                text += ", " + day.FestivalName.Trim();
            }
            var context = Android.App.Application.Context;
            var notification = new Android.App.Notification.Builder(context)
                .SetContentTitle(day.FullDate.Trim())
                .SetContentText(text)
                .SetSmallIcon(Resource.Mipmap.icon)
                .Build();
            var manager = (NotificationManager)context.GetSystemService(Context.NotificationService);
            manager.Notify(NotificationId, notification);
        }

        public void ShowToastOnSingleClick()
        {
            Toast.MakeText(Android.App.Application.Context, "पूरा पंचांग देखने के लिए दिनांक पर दोबारा क्लिक करें", ToastLength.Short).Show();
        }

        public void CloseAppWithToast()
        {
            Toast.MakeText(Android.App.Application.Context, "ऐप का उपयोग करने के लिए धन्यवाद", ToastLength.Short).Show();
            CloseApp();
        }

        public void CloseApp()
        {
            MainActivity.Current?.FinishAffinity();
        }
    }
}
