// Stand-in for Xamarin.Forms (not served here): DependencyService, Device and the XAML compilation attribute.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class DependencyAttribute : Attribute
    {
        public DependencyAttribute(Type implementorType)
        {
            Implementor = implementorType;
        }

        internal Type Implementor { get; }
    }

    /// <summary>Creates and keeps one instance of the implementation that an [assembly: Dependency] attribute names.</summary>
    public static class DependencyService
    {
        static readonly List<Type> registered = new List<Type>();
        static readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

        public static void Register<T>() where T : class
        {
            lock (instances)
            {
                registered.Add(typeof(T));
            }
        }

        public static T Get<T>() where T : class
        {
            lock (instances)
            {
                if (!instances.TryGetValue(typeof(T), out var instance))
                {
                    var implementor = registered.Concat(AppDomain.CurrentDomain.GetAssemblies()
                        .SelectMany(a => a.GetCustomAttributes(typeof(DependencyAttribute), false))
                        .Select(a => ((DependencyAttribute)a).Implementor))
                        .FirstOrDefault(t => typeof(T).IsAssignableFrom(t));
                    if (implementor == null)
                    {
                        return null;
                    }
                    instance = Activator.CreateInstance(implementor);
                    instances[typeof(T)] = instance;
                }
                return (T)instance;
            }
        }
    }

    public static class Device
    {
        public const string Android = "Android";

        /// <summary>Set by the platform's Forms.Init.</summary>
        public static string RuntimePlatform { get; set; }

        /// <summary>The device's UI loop; null when none runs.</summary>
        public static SynchronizationContext MainThread { get; set; }

        /// <summary>
        /// Runs the action inline when no UI loop is set or the caller is already on it, where
        /// Xamarin.Forms on Android always queues it on the UI thread.
        /// </summary>
        public static void BeginInvokeOnMainThread(Action action)
        {
            var mainThread = MainThread;
            if (mainThread == null || mainThread == SynchronizationContext.Current)
            {
                action();
            }
            else
            {
                mainThread.Post(_ => action(), null);
            }
        }
    }
}

namespace Xamarin.Forms.Xaml
{
    public enum XamlCompilationOptions
    {
        Skip = 1,
        Compile = 2
    }

    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class, AllowMultiple = true)]
    public sealed class XamlCompilationAttribute : Attribute
    {
        /// <summary>
        /// The option is dropped here, where Xamarin.Forms keeps it to decide whether XAML is
        /// compiled.
        /// </summary>
        public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions)
        {
        }
    }
}
