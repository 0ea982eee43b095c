using System;
using Xamarin.Forms;

namespace TeldaNo.Classes
{
    /// <summary>The month-year picker: a date picker whose MinDate and MaxDate bound the pick.</summary>
    public class MonthYearPickerView : DatePicker
    {
        /// <summary>
        /// Alias for MinimumDate, so reading or writing either one changes the same value.
        /// </summary>
        public DateTime MinDate
        {
            get { return MinimumDate; }
            set { MinimumDate = value; }
        }

        public DateTime MaxDate
        {
            get { return MaximumDate; }
            set { MaximumDate = value; }
        }
    }
}
