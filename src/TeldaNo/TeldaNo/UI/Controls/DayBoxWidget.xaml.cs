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

            Globals.DayBoxFrameColor = this.FindByName<Frame>("DayLabelRowBorder");
            Globals.DayBoxFrameColor.BackgroundColor = Color.FromHex("fd6c0a");
            Globals.DayBoxFrameColor.ClassId = _numberClick.ToString();
        }
        private void DayLabelRowBorder_Tapped(object sender, EventArgs e)
        {
            if (Globals.DayBoxFrameColor != null && Globals.DayBoxLabelColor != null)
            {


                if (Globals.DayBoxFrameColor.ClassId == _numberClick.ToString())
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
                    if (_DisplayStartDate.Day == Globals.PreviousNo && _month == _DisplayStartDate.Month)
                    {
                        Globals.DayBoxFrameColor.BackgroundColor = Color.FromHex("6f4213");
                        Globals.DayBoxLabelColor.TextColor = Color.White;
                        Globals.DayBoxFrameColor = (Frame)sender;
                        ((Frame)sender).BackgroundColor = Color.FromHex("fd6c0a");
                    }
                    else
                    {
                        Globals.DayBoxLabelColor = this.FindByName<Label>("DayNumberLabel");
                        Globals.DayBoxLabelColor.TextColor = Color.FromHex("6f4213");
                        Globals.DayBoxFrameColor.BackgroundColor = Color.White;
                        Globals.DayBoxFrameColor = (Frame)sender;

                        ((Frame)sender).BackgroundColor = Color.FromHex("fd6c0a");
                    }

                }
                else
                {
                    Globals.DayBoxLabelColor = this.FindByName<Label>("DayNumberLabel");
                    Globals.DayBoxLabelColor.TextColor = Color.FromHex("6f4213");
                    Globals.DayBoxFrameColor.BackgroundColor = Color.White;
                    Globals.DayBoxFrameColor = (Frame)sender;
                    ((Frame)sender).BackgroundColor = Color.FromHex("fd6c0a");
                }
            }
            if (Globals.DayBoxFrameColor == null)
            {
                Globals.DayBoxLabelColor = this.FindByName<Label>("DayNumberLabel");
                Globals.DayBoxLabelColor.TextColor = Color.FromHex("6f4213");
                Globals.DayBoxFrameColor = (Frame)sender;
                Globals.ClickCount++;
                ((Frame)sender).BackgroundColor = Color.FromHex("fd6c0a");
            }

            if (OnClickDayBoxLabel != null)
            {
                OnClickDayBoxLabel(_dateReligiousDetails, _numberClick);
            }
        }

    }
}
