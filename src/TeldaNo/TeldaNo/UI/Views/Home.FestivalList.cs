/*
 * Builds the row template for a festival list on the Home page, where each row shows a date and a
 * weekday, a dash, and a festival name. Each row binds to a FestivalsModel. The festival area gets
 * a single-tap recognizer wired to TapGestureRecognizer_Tapped, and it carries the row's
 * DateInPattern in its ClassId so the tapped view holds its own date.
 */
using TeldaNo.Classes;
using Newtonsoft.Json;
using RestSharp;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeldaNo.UI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Home : ContentPage
    {
        class EventItem
        {
            public string Text { get; set; }
            public string Value { get; set; }
        }
        public delegate void AppointmentDblClickedEventHandler(int Appointment_Id);
        public delegate void DisplayMonthChangedEventHandler(MonthChangedEventArgs e);
        /// <summary>
        /// Set once, to the moment the page instance is created.
        /// </summary>
        DateTime pickedDate = DateTime.Now;
        DataTemplate CreateFestivalTemplate()
        {
            // The factory lambda runs once per realized cell, so each row gets its own labels and
            // its own tap recognizer instead of sharing views.
            return new DataTemplate(() =>
            {
                var dateLabel = new Label
                {
                    Margin = new Thickness(10, 0, 0, 0),
                    TextColor = Color.Brown,
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 16
                };
                // Binding paths are plain strings that must match FestivalsModel property names;
                // renaming a property breaks the row without a compile error.
                dateLabel.SetBinding(Label.TextProperty, "Date");

                var dayLabel = new Label
                {
                    TextColor = Color.Brown,
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 16
                };
                dayLabel.SetBinding(Label.TextProperty, "Day");

                var dateStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(dateStack, 0);
                dateStack.Children.Add(dateLabel);
                dateStack.Children.Add(dayLabel);

                var separator = new Label
                {
                    Margin = new Thickness(0, 0, 0, 0),
                    Text = "-",
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 16,
                    TextColor = Color.Brown,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                Grid.SetColumn(separator, 1);

                var festivalLabel = new Label
                {
                    LineBreakMode = LineBreakMode.TailTruncation,
                    TextColor = Color.FromHex("#FD6C0A"),
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 16
                };
                festivalLabel.SetBinding(Label.TextProperty, "Festival");

                var festivalsStack = new StackLayout
                {
                    StyleId = "FestivalsStack",
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center
                };
                // Putting DateInPattern into ClassId lets a tap handler read the row's date from
                // the sender view rather than from list selection.
                festivalsStack.SetBinding(Element.ClassIdProperty, "DateInPattern");
                Grid.SetColumn(festivalsStack, 2);
                var tap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                // The handler is subscribed on every cell creation, so all rows route taps to the
                // same page method.
                tap.Tapped += TapGestureRecognizer_Tapped;
                festivalsStack.GestureRecognizers.Add(tap);
                festivalsStack.Children.Add(festivalLabel);

                var grid = new Grid();
                // The fixed widths, 120 for the date and 20 for the dash, keep the dashes aligned
                // down the list, and the star column gives the festival name the remaining width,
                // where tail truncation applies.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(120) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.Children.Add(dateStack);
                grid.Children.Add(separator);
                grid.Children.Add(festivalsStack);

                var allFestival = new StackLayout
                {
                    StyleId = "AllFestival",
                    Orientation = StackOrientation.Horizontal
                };
                allFestival.Children.Add(grid);

                var cell = new CustomViewCell { View = allFestival };
                // Sets the highlight colour that CustomViewCell uses when a row is selected.
                cell.SetValue(CustomViewCell.SelectedItemBackgroundColorProperty, Color.FromHex("#FFCD87"));
                return cell;
            });
        }
    }

    /// <summary>
    /// Plain string data shown as-is; formatting of the date and day must happen before items reach
    /// the list.
    /// </summary>
    public class FestivalsModel
    {
        public string DateInPattern { get; set; }
        public string Date { get; set; }
        public string Day { get; set; }
        public string Festival { get; set; }
    }
}
