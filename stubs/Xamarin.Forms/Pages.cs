// Stand-in for Xamarin.Forms (not served here): pages, navigation and the application.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public interface INavigation
    {
        IReadOnlyList<Page> NavigationStack { get; }

        Task PushAsync(Page page);

        Task PushAsync(Page page, bool animated);

        Task<Page> PopAsync();

        void RemovePage(Page page);
    }

    public class ToolbarItem : Element
    {
        public string Text { get; set; }

        [Obsolete("Name is obsolete as of version 1.3.0. Please use Text instead.")]
        public string Name
        {
            get { return Text; }
            set { Text = value; }
        }

        public ToolbarItemOrder Order { get; set; }
        public int Priority { get; set; }

        public event EventHandler Clicked;

        public void Activate()
        {
            Clicked?.Invoke(this, EventArgs.Empty);
        }
    }

    public class Page : VisualElement
    {
        public Page()
        {
            ToolbarItems = new ElementCollection<ToolbarItem>(this);
        }

        public string Title { get; set; }
        public Thickness Padding { get; set; }
        public IList<ToolbarItem> ToolbarItems { get; }

        /// <summary>The enclosing NavigationPage.</summary>
        public INavigation Navigation
        {
            // Returns the enclosing NavigationPage, or null when there is none, where
            // Xamarin.Forms gives every page a navigation object that is never null.
            get
            {
                Element element = this;
                while (element != null && !(element is NavigationPage))
                {
                    element = element.Parent;
                }
                return (NavigationPage)element;
            }
        }

        protected virtual bool OnBackButtonPressed()
        {
            return false;
        }

        /// <summary>The hardware back button: the page's own override first, else its NavigationPage pops it.</summary>
        public bool SendBackButtonPressed()
        {
            if (OnBackButtonPressed())
            {
                return true;
            }
            if (Parent is NavigationPage navigationPage && navigationPage.NavigationStack.Count > 1 && navigationPage.CurrentPage == this)
            {
                navigationPage.PopAsync();
                return true;
            }
            return false;
        }
    }

    [ContentProperty(nameof(Content))]
    public class ContentPage : Page
    {
        View content;

        public View Content
        {
            get { return content; }
            set { content = Adopt(value); }
        }

        public override IEnumerable<Element> LogicalChildren => new Element[] { content };
    }

    public class NavigationPage : Page, INavigation
    {
        public static readonly BindableProperty HasBackButtonProperty = BindableProperty.CreateAttached("HasBackButton", typeof(bool), typeof(NavigationPage), true);
        readonly List<Page> stack = new List<Page>();

        public NavigationPage(Page root)
        {
            PushAsync(root);
        }

        public IReadOnlyList<Page> NavigationStack => stack;

        public Page CurrentPage => stack.LastOrDefault();

        public override IEnumerable<Element> LogicalChildren => stack;

        public Task PushAsync(Page page)
        {
            stack.Add(page);
            page.Parent = this;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Ignores animated, where Xamarin.Forms animates the push when it is true.
        /// </summary>
        public Task PushAsync(Page page, bool animated)
        {
            return PushAsync(page);
        }

        public Task<Page> PopAsync()
        {
            var page = CurrentPage;
            RemovePage(page);
            return Task.FromResult(page);
        }

        public void RemovePage(Page page)
        {
            stack.Remove(page);
        }

        protected override bool OnBackButtonPressed()
        {
            return CurrentPage.SendBackButtonPressed();
        }
    }

    public class MasterDetailPage : Page
    {
        Page master;
        Page detail;

        public Page Master
        {
            get { return master; }
            set { master = Adopt(value); }
        }

        public Page Detail
        {
            get { return detail; }
            set { detail = Adopt(value); }
        }

        public bool IsPresented { get; set; }
        public MasterBehavior MasterBehavior { get; set; }

        public override IEnumerable<Element> LogicalChildren => new Element[] { master, detail };

        protected override bool OnBackButtonPressed()
        {
            if (IsPresented)
            {
                IsPresented = false;
                return true;
            }
            return detail.SendBackButtonPressed();
        }
    }

    public class Application : Element
    {
        Page mainPage;

        public Application()
        {
            Current = this;
        }

        public static Application Current { get; set; }

        public ResourceDictionary Resources { get; set; } = new ResourceDictionary();

        public Page MainPage
        {
            get { return mainPage; }
            set { mainPage = Adopt(value); }
        }

        public override IEnumerable<Element> LogicalChildren => new Element[] { mainPage };

        /// <summary>Called by the platform once the application is loaded.</summary>
        public void SendStart()
        {
            OnStart();
        }

        protected virtual void OnStart()
        {
        }

        /// <summary>
        /// Nothing here calls OnSleep or OnResume, where Xamarin.Forms calls them when the app goes
        /// to the background and when it comes back.
        /// </summary>
        protected virtual void OnSleep()
        {
        }

        protected virtual void OnResume()
        {
        }
    }
}
