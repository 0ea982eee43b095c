// The device: stands in for an Android phone running the app, its screen shown as text and touched by commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Android.Widget;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace AndroidDevice
{
    public static class Program
    {
        const string Help = "commands: <n> (touch it), back, menu, date YYYY-MM-DD, type <n> <text>, look, quit";

        static readonly Screen screen = new Screen();
        static Android.App.Activity activity;

        public static int Main()
        {
            Toast.ToastShown += text => Console.WriteLine("[toast] " + text);
            Android.App.NotificationManager.NotificationPosted += n => Console.WriteLine("[notification] " + n.Title + ": " + n.Text);
            Xamarin.Essentials.Platform.Opened += link => Console.WriteLine("[opened] " + link);

            var ui = new UiThread();
            Xamarin.Forms.Device.MainThread = ui;
            ui.Run(() => activity = Android.App.ActivityLauncher.Launch(Assembly.Load("TeldaNo.Android")));
            if (activity == null)
            {
                return 1;
            }
            Console.WriteLine(Help);
            ui.Settle();
            ui.Run(() => Console.WriteLine(screen.Render()));

            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                Console.WriteLine("> " + line.Trim());
                ui.Run(() => Command(line.Trim()));
                ui.Settle();
                if (activity.IsFinishing)
                {
                    Console.WriteLine("(the app has closed)");
                    break;
                }
                ui.Run(() => Console.WriteLine(screen.Render()));
            }
            return 0;
        }

        static void Command(string line)
        {
            var words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            var master = Application.Current.MainPage as MasterDetailPage;
            if (words.Length == 1 && int.TryParse(words[0], out int number))
            {
                if (!screen.Touch(number))
                {
                    Console.WriteLine("(nothing numbered " + number + ")");
                }
            }
            else if (line == "back")
            {
                if (Screen.Popup != null)
                {
                    PopupNavigation.Instance.PopAsync();
                }
                else if (master != null && master.IsPresented)
                {
                    master.IsPresented = false;
                }
                else if (!Screen.CurrentPage().SendBackButtonPressed())
                {
                    activity.OnBackPressed();
                }
            }
            else if (line == "menu" && master != null)
            {
                master.IsPresented = true;
            }
            else if (words.Length == 2 && words[0] == "date")
            {
                var picker = screen.FocusedPicker();
                if (picker == null || !DateTime.TryParseExact(words[1], "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
                {
                    Console.WriteLine("(no open date picker, or not a date YYYY-MM-DD)");
                    return;
                }
                picker.Date = date;
                // On a phone, the date dialog closes itself once a date is picked. Here Unfocus
                // does that step after Date is set.
                picker.Unfocus();
            }
            else if (words.Length >= 2 && words[0] == "type" && int.TryParse(words[1], out int index) && screen.Element(index) is Editor editor)
            {
                // Sets Text all at once and raises a single TextChanged, where typing on a phone
                // raises one for each keystroke.
                editor.Text = words.Length == 3 ? words[2] : "";
            }
            else if (line != "look")
            {
                Console.WriteLine(Help);
            }
        }
    }
}
