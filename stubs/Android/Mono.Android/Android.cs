// Stand-in for Mono.Android (Xamarin.Android, not served here): the few Android types the head calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Android.OS
{
    public class Bundle
    {
    }

    public enum BuildVersionCodes
    {
        O = 26
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>The stand-in phone runs Android 8.0, which shows a notification only in a channel that the app created.</summary>
            public static BuildVersionCodes SdkInt { get; } = BuildVersionCodes.O;
        }
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        /// <summary>Android rewrites library resource ids here; the stand-in has no libraries, so the ids stay as they are.</summary>
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.Content.Res
{
    public class AssetManager
    {
        /// <summary>Opens Assets/name from the program's folder, where the head's assets are copied.</summary>
        public Stream Open(string fileName)
        {
            return File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Assets", fileName));
        }
    }
}

namespace Android.Content
{
    public class Context
    {
        public const string NotificationService = "notification";

        public Res.AssetManager Assets { get; } = new Res.AssetManager();

        public object GetSystemService(string name)
        {
            // Any other service name gives null here, where Android returns that service's
            // manager.
            return name == NotificationService ? new App.NotificationManager() : null;
        }
    }
}

namespace Android.App
{
    using Android.Content;
    using Android.OS;

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public bool MainLauncher { get; set; }
    }

    public class Activity : Context
    {
        public bool IsFinishing { get; private set; }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        public void Finish()
        {
            IsFinishing = true;
        }

        public void FinishAffinity()
        {
            Finish();
        }

        internal void Create(Bundle savedInstanceState)
        {
            OnCreate(savedInstanceState);
        }
    }

    /// <summary>What the launcher does on a phone: starts the activity marked MainLauncher.</summary>
    public static class ActivityLauncher
    {
        public static Activity Launch(Assembly assembly)
        {
            // On a phone the app's personal folder always exists; .NET names it only when it does.
            Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);
            var type = assembly.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            var activity = (Activity)Activator.CreateInstance(type);
            activity.Create(null);
            return activity;
        }
    }

    public class Application : Context
    {
        public static Context Context { get; } = new Application();
    }

    public class Notification
    {
        public string Title { get; private set; }
        public string Text { get; private set; }
        public string ChannelId { get; private set; }

        public class Builder
        {
            readonly Notification notification = new Notification();

            public Builder(Context context)
            {
            }

            public Builder(Context context, string channelId)
            {
                notification.ChannelId = channelId;
            }

            public Builder SetContentTitle(string title)
            {
                notification.Title = title;
                return this;
            }

            public Builder SetContentText(string text)
            {
                notification.Text = text;
                return this;
            }

            /// <summary>
            /// The icon is ignored here, while Android rejects a notification without a valid small
            /// icon.
            /// </summary>
            public Builder SetSmallIcon(int icon)
            {
                return this;
            }

            public Notification Build()
            {
                return notification;
            }
        }
    }

    public enum NotificationImportance
    {
        Default = 3
    }

    public class NotificationChannel
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
        }

        public string Id { get; }
    }

    /// <summary>The status bar: every posted notification is kept in Posted and announced by NotificationPosted.</summary>
    public class NotificationManager
    {
        static readonly HashSet<string> channels = new HashSet<string>();

        public static List<Notification> Posted { get; } = new List<Notification>();
        public static event Action<Notification> NotificationPosted;

        public void CreateNotificationChannel(NotificationChannel channel)
        {
            channels.Add(channel.Id);
        }

        /// <summary>From Android 8.0 the system drops, with only a line in its log, a notification outside the app's channels.</summary>
        public void Notify(int id, Notification notification)
        {
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O && !channels.Contains(notification.ChannelId))
            {
                return;
            }
            Posted.Add(notification);
            NotificationPosted?.Invoke(notification);
        }
    }
}

namespace Android.Widget
{
    using Android.Content;

    public enum ToastLength
    {
        Short,
        Long
    }

    /// <summary>Every shown toast's text is kept in Shown and announced by ToastShown.</summary>
    public class Toast
    {
        public static List<string> Shown { get; } = new List<string>();
        public static event Action<string> ToastShown;

        string text;

        /// <summary>
        /// The duration is ignored here: the text is announced once and never leaves the screen
        /// after a time.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            return new Toast { text = text };
        }

        public void Show()
        {
            Shown.Add(text);
            ToastShown?.Invoke(text);
        }
    }
}
