/*
 * A month selector button that shows either a normal or a highlighted image, with the one selected
 * button shared across widgets through Globals.MonthButtonImage. Bind highlights the button whose
 * month and year match the given values. A tap restores the previously selected button's normal
 * image, highlights the tapped image, and raises OnMonthClick.
 */
using System;
using TeldaNo.Classes;
using TeldaNo.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeldaNo.UI.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MonthWidget : ContentView
    {
        /// <summary>
        /// Set only by the model constructor; Bind does not assign it, so OnMonthClick sends null
        /// when the parameterless constructor was used.
        /// </summary>
        MonthModel _monthModel;
        public MonthWidget()
        {
            InitializeComponent();
        }

        public MonthWidget(MonthModel monthModel) : this()
        {
            _monthModel = monthModel;
        }

        Image _imageBtn = new Image();
        TapGestureRecognizer _imageTap = new TapGestureRecognizer();

        public delegate void MonthHandler(MonthModel monthModel);
        public event MonthHandler OnMonthClick;

        public void Bind(MonthModel monthModel, int month, int year)
        {
            // MonthInNumber and Year are converted from text for the comparison; a match makes
            // this widget the shared selection.
            if (month == Convert.ToInt32(monthModel.MonthInNumber) && year == Convert.ToInt32(monthModel.Year))
            {
                monthImage.Source = monthModel.MonthImageHover;
                monthImage.IsEnabled = false;
                Globals.MonthButtonImage = monthImage;
                Globals.MonthButtonImage.Source = monthModel.MonthImageHover;
                Globals.MonthButtonImage.IsEnabled = false;
            }
            else
            {
                monthImage.Source = monthModel.MonthImageNormal;
                monthImage.IsEnabled = true;
            }
            // Stores the month number so the tap handler can look up this button's images via
            // Globals.GetMonth.
            monthImage.ClassId = monthModel.MonthInNumber;
        }

        private void monthImage_Tapped(object sender, EventArgs e)
        {
            if (Globals.MonthButtonImage != null)
            {
                // GetMonth returns a three-item tuple: the second item is the normal image and the
                // third is the highlighted one.
                var (_, previousImage, _) = Globals.GetMonth(Globals.MonthButtonImage.ClassId);
                Globals.MonthButtonImage.Source = previousImage;
                Globals.MonthButtonImage.IsEnabled = true;

                Globals.MonthButtonImage = (FFImageLoading.Forms.CachedImage)sender;
                var (_, image, hoverImage) = Globals.GetMonth(((FFImageLoading.Forms.CachedImage)sender).ClassId);
                Globals.MonthButtonImage.Source = image;
                Globals.MonthButtonImage.IsEnabled = false;
                ((FFImageLoading.Forms.CachedImage)sender).Source = hoverImage;
                ((FFImageLoading.Forms.CachedImage)sender).IsEnabled = false;
            }
            // Reached with a null selection only when no button was selected before the tap,
            // because the first block always assigns one.
            if (Globals.MonthButtonImage == null)
            {
                Globals.MonthButtonImage = (FFImageLoading.Forms.CachedImage)sender;
                var (_, image, hoverImage) = Globals.GetMonth(((FFImageLoading.Forms.CachedImage)sender).ClassId);
                Globals.MonthButtonImage.Source = image;
                Globals.MonthButtonImage.IsEnabled = false;
                ((FFImageLoading.Forms.CachedImage)sender).Source = hoverImage;
                ((FFImageLoading.Forms.CachedImage)sender).IsEnabled = false;
            }
            // Passes the constructor's model, not the one given to Bind.
            if (OnMonthClick != null)
            {
                OnMonthClick(_monthModel);
            }
        }
    }
}
