/*
 * A calendar day cell shows a day number and, when tapped, moves the app-wide selection highlight
 * onto itself and reports the tap to listeners. The selection state lives in Globals and is shared
 * by every cell: SelectedDayBoxFrame, SelectedDayBoxLabel, ClickCount and PreviousNo. The
 * three-argument constructor stores the details and number passed out through OnClickDayBoxLabel,
 * and AddDetails gives the cell its visible number.
 */
using System;
using TeldaNo.Classes;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeldaNo.UI.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DayBoxWidget : ContentView
    {



        public delegate void DayBoxHandler(
            ReligiousDateDetails religiousDateDetails,
           int numberClick);
        public event DayBoxHandler OnClickDayBoxLabel;


        private ReligiousDateDetails _dateReligiousDetails;
        private int _numberClick;
        /// <summary>
        /// Starts as the moment of construction. Being internal, it can be set from outside the
        /// class, and the tap handler compares its Day and Month with PreviousNo and _month.
        /// </summary>
        internal DateTime _DisplayStartDate = DateTime.Now;
        private int _month;

        public DayBoxWidget()
        {
            InitializeComponent();
        }

        public DayBoxWidget(ReligiousDateDetails dateReligiousDetails,
            int number, int month):this()
        {          
            _dateReligiousDetails = dateReligiousDetails;
            _numberClick = number;
            _month = month;

        }

        public void AddDetails(string number,string date)
        {
            DayNumberLabel.Text = number;
            // SetBackgroundSelected later replaces this ClassId with _numberClick, and that number
            // is what taps compare against.
            DayLabelRowBorder.ClassId = number;
        }

        public void SetBackground()
        {
            DayLabelRowBorder.BackgroundColor = Color.FromHex("6f4213");
            DayNumberLabel.TextColor = Color.White;
        }
        public void SetBackgroundSelected()
        {
            DayLabelRowBorder.BackgroundColor = Color.FromHex("fd6c0a");

            // The frame is registered globally so a later tap on another cell can restore its
            // colours, and its ClassId records this cell so a repeat tap is recognised.
            Globals.SelectedDayBoxFrame = DayLabelRowBorder;
            Globals.SelectedDayBoxFrame.BackgroundColor = Color.FromHex("fd6c0a");
            Globals.SelectedDayBoxFrame.ClassId = _numberClick.ToString();
        }
        private void DayLabelRowBorder_Tapped(object sender, EventArgs e)
        {
            if (Globals.SelectedDayBoxFrame != null && Globals.SelectedDayBoxLabel != null)
            {


                // A matching ClassId means the same cell was tapped again, so three taps in a row
                // on cell 5 give ClickCount 3, while tapping a different cell restarts the count
                // at 1.
                if (Globals.SelectedDayBoxFrame.ClassId == _numberClick.ToString())
                {
                    Globals.ClickCount++;
                }
                else
                {
                    Globals.ClickCount = 0;
                    Globals.ClickCount++;
                }


                if (Globals.PreviousNo > 0)
                {
                    // The previous frame goes back to dark brown with white text here, and to
                    // white otherwise. In the other branches the tapped cell's own label becomes
                    // SelectedDayBoxLabel before it is recoloured.
                    if (_DisplayStartDate.Day == Globals.PreviousNo && _month == _DisplayStartDate.Month)
                    {
                        Globals.SelectedDayBoxFrame.BackgroundColor = Color.FromHex("6f4213");
                        Globals.SelectedDayBoxLabel.TextColor = Color.White;
                        Globals.SelectedDayBoxFrame = (Frame)sender;
                        ((Frame)sender).BackgroundColor = Color.FromHex("fd6c0a");
                    }
                    else
                    {
                        Globals.SelectedDayBoxLabel = DayNumberLabel;
                        Globals.SelectedDayBoxLabel.TextColor = Color.FromHex("6f4213");
                        Globals.SelectedDayBoxFrame.BackgroundColor = Color.White;
                        Globals.SelectedDayBoxFrame = (Frame)sender;

                        ((Frame)sender).BackgroundColor = Color.FromHex("fd6c0a");
                    }

                }
                else
                {
                    Globals.SelectedDayBoxLabel = DayNumberLabel;
                    Globals.SelectedDayBoxLabel.TextColor = Color.FromHex("6f4213");
                    Globals.SelectedDayBoxFrame.BackgroundColor = Color.White;
                    Globals.SelectedDayBoxFrame = (Frame)sender;
                    ((Frame)sender).BackgroundColor = Color.FromHex("fd6c0a");
                }
            }
            // The frame is null here only if nothing was selected on entry, because the branches
            // above always leave a frame set.
            if (Globals.SelectedDayBoxFrame == null)
            {
                Globals.SelectedDayBoxLabel = DayNumberLabel;
                Globals.SelectedDayBoxLabel.TextColor = Color.FromHex("6f4213");
                Globals.SelectedDayBoxFrame = (Frame)sender;
                Globals.ClickCount++;
                ((Frame)sender).BackgroundColor = Color.FromHex("fd6c0a");
            }

            // Listeners get null details and 0 when the parameterless constructor was used.
            if (OnClickDayBoxLabel != null)
            {
                OnClickDayBoxLabel(_dateReligiousDetails, _numberClick);
            }
        }

    }
}
