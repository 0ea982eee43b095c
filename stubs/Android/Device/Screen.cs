// Stand-in for an Android phone's screen: the current page as text, with a number before each thing that can be touched.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace AndroidDevice
{
    public class Screen
    {
        const int LineWidth = 100;
        static readonly Regex Numbered = new Regex(@"^\s*\[\d+\]");

        /// <summary>What each number does, and the element it stands for (null for toolbar items).</summary>
        readonly List<(Action Touch, VisualElement Element)> targets = new List<(Action, VisualElement)>();

        public static Page CurrentPage()
        {
            var page = Application.Current?.MainPage;
            while (true)
            {
                if (page is MasterDetailPage master)
                {
                    // A phone draws the flyout over part of the detail page. Here only the Master
                    // page is listed while it is presented.
                    page = master.IsPresented ? master.Master : master.Detail;
                }
                else if (page is NavigationPage navigation)
                {
                    page = navigation.CurrentPage;
                }
                else
                {
                    return page;
                }
            }
        }

        public static Page Popup => PopupNavigation.Instance.PopupStack.LastOrDefault();

        public string Render()
        {
            targets.Clear();
            // While a popup is open only the popup is listed, though a phone can still show the
            // page behind it.
            var page = Popup ?? CurrentPage();
            if (page == null)
            {
                return "(no page)";
            }
            var lines = new List<string> { "=== " + string.Join(": ", new[] { Popup != null ? "popup" : null, page.Title }.Where(t => !string.IsNullOrEmpty(t))) + " ===" };
            if (Popup == null)
            {
                foreach (var item in page.ToolbarItems)
                {
                    lines.Add(Number(item.Activate, null) + " " + item.Text);
                }
            }
            lines.AddRange(Lines(page));
            return string.Join(Environment.NewLine, lines);
        }

        public bool Touch(int number)
        {
            if (number < 1 || number > targets.Count)
            {
                return false;
            }
            targets[number - 1].Touch();
            return true;
        }

        public VisualElement Element(int number)
        {
            return number >= 1 && number <= targets.Count ? targets[number - 1].Element : null;
        }

        public DatePicker FocusedPicker()
        {
            return targets.Select(t => t.Element).OfType<DatePicker>().FirstOrDefault(p => p.IsFocused);
        }

        string Number(Action touch, VisualElement element)
        {
            targets.Add((touch, element));
            return "[" + targets.Count + "]";
        }

        List<string> Lines(Element element)
        {
            var lines = new List<string>();
            var visual = element as VisualElement;
            if (visual != null && !visual.IsVisible)
            {
                return lines;
            }
            var touch = visual != null && visual.IsEnabled ? TouchOf(visual) : null;
            string number = touch != null ? Number(touch, visual) : null;
            string own = Describe(element);
            if (own != null && touch == null)
            {
                lines.Add(own);
            }
            if (element is ListView list)
            {
                var cells = list.LogicalChildren.ToList();
                for (int i = 0; i < cells.Count; i++)
                {
                    int row = i;
                    lines.AddRange(list.HasItemTapped ? Touchable(Number(() => list.NotifyRowTapped(row), null), null, Lines(cells[i])) : Lines(cells[i]));
                }
                return lines;
            }
            var children = element.LogicalChildren?.Where(c => c != null).ToList() ?? new List<Element>();
            var groups = element is Grid ? children.GroupBy(c => Grid.GetRow(c)).OrderBy(g => g.Key).Select(g => g.ToList()).ToList()
                : element is StackLayout stack && stack.Orientation == StackOrientation.Horizontal ? new List<List<Element>> { children }
                : children.Select(c => new List<Element> { c }).ToList();
            var grid = element as Grid;
            foreach (var group in groups)
            {
                var cells = group.OrderBy(c => grid != null ? Grid.GetColumn(c) : 0).Select(c => (Column: grid != null ? Grid.GetColumn(c) : -1, Lines: Lines(c), Element: c)).Where(c => c.Lines.Count > 0).ToList();
                var words = cells.Select(c => c.Lines[0]).ToList();
                if (grid != null && grid.ColumnDefinitions.Count > 1)
                {
                    // A touchable whose colour stands out from the rest of its row (today, the chosen day) is marked "*".
                    var colours = cells.Select(c => TouchableColour(c.Element)).ToList();
                    var usual = colours.Where(c => c != null).GroupBy(c => c).OrderByDescending(g => g.Count()).Select(g => g.Key).FirstOrDefault();
                    cells = cells.Select((c, i) => colours[i] != null && !colours[i].Equals(usual) ? (c.Column, new List<string> { c.Lines[0] + "*" }.Concat(c.Lines.Skip(1)).ToList(), c.Element) : c).ToList();
                    // One word a column, "·" for an empty star column, so that a row reads like the row above it.
                    words = Enumerable.Range(0, grid.ColumnDefinitions.Count)
                        .SelectMany(col => cells.Any(c => c.Column == col) ? cells.Where(c => c.Column == col).Select(c => c.Lines[0])
                            : grid.ColumnDefinitions[col].Width.GridUnitType == GridUnitType.Star ? new[] { "·" } : new string[0])
                        .Concat(cells.Where(c => c.Column >= grid.ColumnDefinitions.Count).Select(c => c.Lines[0])).ToList();
                }
                string joined = string.Join("  ", words);
                bool oneLine = words.Count > 1 && cells.All(c => c.Lines.Count == 1) && joined.Length <= LineWidth;
                lines.AddRange(oneLine ? new List<string> { joined } : cells.SelectMany(c => c.Lines));
            }
            return touch != null ? Touchable(number, own, lines) : lines;
        }

        /// <summary>A touchable thing on one line with the few texts inside it, else its number above them.</summary>
        static List<string> Touchable(string number, string own, List<string> inner)
        {
            var texts = inner.Select(l => Regex.Replace(l, @"<[^<>]*>\s*", "").Trim()).Where(l => l.Length > 0).ToList();
            var words = own != null ? new List<string> { own } : texts.Count > 0 ? texts : inner;
            if (words.Count == 0 || words.Count > 4 || (own == null && inner.Any(l => Numbered.IsMatch(l))))
            {
                return new[] { (number + " " + own).TrimEnd() }.Concat(inner.Select(l => "    " + l)).ToList();
            }
            return new List<string> { number + " " + string.Join(" | ", words) };
        }

        static Color? TouchableColour(Element element)
        {
            var touchable = element as VisualElement;
            if (touchable != null && touchable.IsVisible && TouchOf(touchable) != null)
            {
                return touchable.BackgroundColor;
            }
            return element.LogicalChildren.Where(c => c != null).Select(TouchableColour).FirstOrDefault(c => c != null);
        }

        static Action TouchOf(VisualElement element)
        {
            switch (element)
            {
                case Button button:
                    // SendClicked raises Clicked and runs Command, without the Pressed and
                    // Released events that a real touch also gives.
                    return button.SendClicked;
                case ImageButton imageButton:
                    return imageButton.SendClicked;
                case Editor _:
                case DatePicker _:
                    // On a phone, focusing an Editor raises the keyboard and focusing a DatePicker
                    // opens the date dialog. Here focus only marks the element, for the type and
                    // date commands.
                    return () => element.Focus();
            }
            var tap = (element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
            return tap != null ? () => tap.SendTapped((View)element) : (Action)null;
        }

        static string Describe(Element element)
        {
            switch (element)
            {
                case Label label:
                    return string.IsNullOrWhiteSpace(label.Text) ? null : label.Text.Trim();
                case Button button:
                    return button.Text;
                case Editor editor:
                    return "editor: " + (string.IsNullOrEmpty(editor.Text) ? "(" + editor.Placeholder + ")" : editor.Text);
                case DatePicker picker:
                    return "date: " + picker.Date.ToString("yyyy-MM-dd") + (picker.IsFocused ? " (open: date YYYY-MM-DD)" : "");
            }
            // Only a FileImageSource gets text. Images from a URI or a stream show nothing here,
            // though a phone would draw them.
            var source = element.GetType().GetProperty("Source")?.GetValue(element) as FileImageSource;
            return source != null ? "<" + source.File + ">" : null;
        }
    }
}
