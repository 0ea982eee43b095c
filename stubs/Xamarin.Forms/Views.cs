// Stand-in for Xamarin.Forms (not served here): views, layouts, cells and the input that a device or a test can send them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Xamarin.Forms
{
    public class VisualElement : Element
    {
        ResourceDictionary resources;

        public bool IsVisible { get; set; } = true;
        public bool IsEnabled { get; set; } = true;
        public Color BackgroundColor { get; set; } = Color.Default;
        public double HeightRequest { get; set; } = -1;
        public double WidthRequest { get; set; } = -1;
        public double Opacity { get; set; } = 1;
        public Style Style { get; set; }
        public IList<string> StyleClass { get; set; }
        public bool IsFocused { get; private set; }

        public ResourceDictionary Resources
        {
            get { return resources ?? (resources = new ResourceDictionary()); }
            set { resources = value; }
        }

        public event EventHandler<FocusEventArgs> Unfocused;

        /// <summary>
        /// Always succeeds and raises no Focused event, where Xamarin.Forms asks the platform and
        /// returns whether focus was actually taken.
        /// </summary>
        public bool Focus()
        {
            IsFocused = true;
            return true;
        }

        public void Unfocus()
        {
            if (IsFocused)
            {
                IsFocused = false;
                Unfocused?.Invoke(this, new FocusEventArgs(this, false));
            }
        }
    }

    public interface IGestureRecognizer
    {
    }

    public class TapGestureRecognizer : Element, IGestureRecognizer
    {
        public int NumberOfTapsRequired { get; set; } = 1;

        public event EventHandler Tapped;

        /// <summary>
        /// Passes EventArgs.Empty and runs no Command, where Xamarin.Forms runs the recognizer's
        /// Command and passes TappedEventArgs that carry CommandParameter.
        /// </summary>
        public void SendTapped(View sender)
        {
            Tapped?.Invoke(sender, EventArgs.Empty);
        }
    }

    public class View : VisualElement
    {
        public Thickness Margin { get; set; }
        public LayoutOptions HorizontalOptions { get; set; } = LayoutOptions.Fill;
        public LayoutOptions VerticalOptions { get; set; } = LayoutOptions.Fill;
        public IList<IGestureRecognizer> GestureRecognizers { get; } = new List<IGestureRecognizer>();
    }

    [ContentProperty(nameof(Children))]
    public abstract class Layout<T> : View where T : View
    {
        protected Layout()
        {
            Children = new ElementCollection<T>(this);
        }

        public IList<T> Children { get; }
        public Thickness Padding { get; set; }

        public override IEnumerable<Element> LogicalChildren => Children;
    }

    public class StackLayout : Layout<View>
    {
        public StackOrientation Orientation { get; set; }
        public double Spacing { get; set; } = 6;
    }

    public class Grid : Layout<View>
    {
        public static readonly BindableProperty RowProperty = BindableProperty.CreateAttached("Row", typeof(int), typeof(Grid), 0);
        public static readonly BindableProperty ColumnProperty = BindableProperty.CreateAttached("Column", typeof(int), typeof(Grid), 0);
        public static readonly BindableProperty RowSpanProperty = BindableProperty.CreateAttached("RowSpan", typeof(int), typeof(Grid), 1);

        public RowDefinitionCollection RowDefinitions { get; set; } = new RowDefinitionCollection();
        public ColumnDefinitionCollection ColumnDefinitions { get; set; } = new ColumnDefinitionCollection();
        public double RowSpacing { get; set; } = 6;
        public double ColumnSpacing { get; set; } = 6;

        public static int GetRow(BindableObject bindable)
        {
            return (int)bindable.GetValue(RowProperty);
        }

        public static void SetRow(BindableObject bindable, int value)
        {
            bindable.SetValue(RowProperty, value);
        }

        public static int GetColumn(BindableObject bindable)
        {
            return (int)bindable.GetValue(ColumnProperty);
        }

        public static void SetColumn(BindableObject bindable, int value)
        {
            bindable.SetValue(ColumnProperty, value);
        }
    }

    [ContentProperty(nameof(Content))]
    public class ContentView : View
    {
        View content;

        public View Content
        {
            get { return content; }
            set { content = Adopt(value); }
        }

        public Thickness Padding { get; set; }

        public override IEnumerable<Element> LogicalChildren => new Element[] { content };
    }

    public class Frame : ContentView
    {
        public float CornerRadius { get; set; } = -1;
        public Color BorderColor { get; set; } = Color.Default;
    }

    public class ScrollView : ContentView
    {
        public ScrollOrientation Orientation { get; set; }
        public ScrollBarVisibility VerticalScrollBarVisibility { get; set; }
        public ScrollBarVisibility HorizontalScrollBarVisibility { get; set; }
    }

    [ContentProperty(nameof(Text))]
    public class Label : View
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(Label));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public Color TextColor { get; set; } = Color.Default;
        public double FontSize { get; set; } = -1;
        public FontAttributes FontAttributes { get; set; }
        public string FontFamily { get; set; }
        public LineBreakMode LineBreakMode { get; set; } = LineBreakMode.WordWrap;
        public TextAlignment HorizontalTextAlignment { get; set; }
        public TextAlignment VerticalTextAlignment { get; set; }
        public Thickness Padding { get; set; }
    }

    public class Button : View
    {
        public string Text { get; set; }
        public Color TextColor { get; set; } = Color.Default;
        public double FontSize { get; set; } = -1;
        public FontAttributes FontAttributes { get; set; }
        public int CornerRadius { get; set; } = -1;
        public Color BorderColor { get; set; } = Color.Default;
        public double BorderWidth { get; set; } = -1;
        public Thickness Padding { get; set; }

        public event EventHandler Clicked;

        public void SendClicked()
        {
            Clicked?.Invoke(this, EventArgs.Empty);
        }
    }

    public class Image : View
    {
        public ImageSource Source { get; set; }
        public Aspect Aspect { get; set; }
    }

    public class ImageButton : View
    {
        public ImageSource Source { get; set; }

        public event EventHandler Clicked;

        public void SendClicked()
        {
            Clicked?.Invoke(this, EventArgs.Empty);
        }
    }

    public class BoxView : View
    {
        public Color Color { get; set; } = Color.Default;
    }

    public class ActivityIndicator : View
    {
        public bool IsRunning { get; set; }
        public Color Color { get; set; } = Color.Default;
    }

    public class DatePicker : View
    {
        DateTime date = DateTime.Today;

        /// <summary>The picked date, kept between MinimumDate and MaximumDate.</summary>
        public DateTime Date
        {
            get { return date; }
            set { date = value < MinimumDate ? MinimumDate : value > MaximumDate ? MaximumDate : value; }
        }

        public DateTime MinimumDate { get; set; } = new DateTime(1900, 1, 1);
        public DateTime MaximumDate { get; set; } = new DateTime(2100, 12, 31);
    }

    public class Editor : View
    {
        public string Text { get; set; }
        public string Placeholder { get; set; }
        public Color PlaceholderColor { get; set; } = Color.Default;
        public Color TextColor { get; set; } = Color.Default;
        public double FontSize { get; set; } = -1;
    }

    public class Cell : Element
    {
    }

    [ContentProperty(nameof(View))]
    public class ViewCell : Cell
    {
        View view;

        public View View
        {
            get { return view; }
            set { view = Adopt(value); }
        }

        public override IEnumerable<Element> LogicalChildren => new Element[] { view };
    }

    public class DataTemplate
    {
        readonly Func<object> loadTemplate;

        public DataTemplate(Func<object> loadTemplate)
        {
            this.loadTemplate = loadTemplate;
        }

        public object CreateContent()
        {
            return loadTemplate();
        }
    }

    /// <summary>Builds one cell per item of ItemsSource from ItemTemplate, with the item as its BindingContext.</summary>
    public class ListView : View
    {
        IEnumerable itemsSource;
        DataTemplate itemTemplate;
        List<Cell> cells = new List<Cell>();

        /// <summary>
        /// Setting this builds a cell for every item at once and ignores CachingStrategy. Unlike
        /// Xamarin.Forms, it does not watch INotifyCollectionChanged, so items added to the
        /// collection later get no cell until ItemsSource or ItemTemplate is set again.
        /// </summary>
        public IEnumerable ItemsSource
        {
            get { return itemsSource; }
            set
            {
                itemsSource = value;
                BuildCells();
            }
        }

        public DataTemplate ItemTemplate
        {
            get { return itemTemplate; }
            set
            {
                itemTemplate = value;
                BuildCells();
            }
        }

        public object SelectedItem { get; set; }
        public ListViewSelectionMode SelectionMode { get; set; } = ListViewSelectionMode.Single;
        public SeparatorVisibility SeparatorVisibility { get; set; }
        public ListViewCachingStrategy CachingStrategy { get; set; }
        public int RowHeight { get; set; } = -1;
        public bool HasUnevenRows { get; set; }

        public event EventHandler<ItemTappedEventArgs> ItemTapped;

        /// <summary>True when a row tap does something (the device numbers the rows then).</summary>
        public bool HasItemTapped => ItemTapped != null;

        public override IEnumerable<Element> LogicalChildren => cells;

        /// <summary>
        /// Sets SelectedItem (null when SelectionMode is None) and raises ItemTapped only;
        /// Xamarin.Forms also raises ItemSelected, which this class lacks.
        /// </summary>
        public void NotifyRowTapped(int index)
        {
            var item = cells[index].BindingContext;
            SelectedItem = SelectionMode == ListViewSelectionMode.None ? null : item;
            ItemTapped?.Invoke(this, new ItemTappedEventArgs(null, item, index));
        }

        void BuildCells()
        {
            cells = new List<Cell>();
            if (itemsSource == null || itemTemplate == null)
            {
                return;
            }
            foreach (var item in itemsSource)
            {
                var content = itemTemplate.CreateContent();
                var cell = content as Cell ?? new ViewCell { View = (View)content };
                cell.Parent = this;
                cell.BindingContext = item;
                cells.Add(cell);
            }
        }
    }
}
