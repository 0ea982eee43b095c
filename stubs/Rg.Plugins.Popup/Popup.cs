// Stand-in for Rg.Plugins.Popup (not served here): popup pages, their animation settings and the popup stack that the device shows on top of the page.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Enums
{
    public enum MoveAnimationOptions
    {
        Center
    }
}

namespace Rg.Plugins.Popup.Animations
{
    public class ScaleAnimation
    {
        public Enums.MoveAnimationOptions PositionIn { get; set; }
        public Enums.MoveAnimationOptions PositionOut { get; set; }
        public double ScaleIn { get; set; }
        public double ScaleOut { get; set; }
        public uint DurationIn { get; set; }
        public uint DurationOut { get; set; }
        public Easing EasingIn { get; set; }
        public Easing EasingOut { get; set; }
        public bool HasBackgroundAnimation { get; set; }
    }
}

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public bool CloseWhenBackgroundIsClicked { get; set; } = true;
        public ScaleAnimation Animation { get; set; }
    }
}

namespace Rg.Plugins.Popup.Contracts
{
    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }

        Task PushAsync(PopupPage page, bool animate = true);

        Task PopAsync(bool animate = true);
    }
}

namespace Rg.Plugins.Popup.Services
{
    public static class PopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new PopupStackNavigation();

        class PopupStackNavigation : IPopupNavigation
        {
            readonly List<PopupPage> stack = new List<PopupPage>();

            public IReadOnlyList<PopupPage> PopupStack
            {
                get
                {
                    lock (stack)
                    {
                        return stack.ToArray();
                    }
                }
            }

            /// <summary>
            /// Only adds the page to the list and ignores animate, where Rg.Plugins.Popup also
            /// shows the page on screen and plays its appearing animation.
            /// </summary>
            public Task PushAsync(PopupPage page, bool animate = true)
            {
                lock (stack)
                {
                    stack.Add(page);
                }
                return Task.CompletedTask;
            }

            /// <summary>
            /// Ignores animate and completes at once, where Rg.Plugins.Popup takes the page off the
            /// screen after its disappearing animation.
            /// </summary>
            public Task PopAsync(bool animate = true)
            {
                lock (stack)
                {
                    if (stack.Count == 0)
                    {
                        throw new IndexOutOfRangeException("No Page in PopupStack");
                    }
                    stack.RemoveAt(stack.Count - 1);
                }
                return Task.CompletedTask;
            }
        }
    }
}
