/*
 * Plain data holders for a calendar view: one describes a month with its images, year and
 * religious dates; the other holds one day's date, weekday, festival, tithi and Hindi month name
 * as text.
 */
using System.Collections.Generic;
using TeldaNo.Classes;
using static TeldaNo.Classes.Globals;
using Xamarin.Forms;

namespace TeldaNo.UI.Views
{
    public class MonthModel
    {
        public string MonthInNumber { get; set; }
        /// <summary>
        /// Typed as Month, while the numeric month and the year are kept as strings.
        /// </summary>
        public Month MonthName { get; set; }
        public string MonthImageNormal { get; set; }
        public string MonthImageHover { get; set; }
        public string Year { get; set; }

        /// <summary>
        /// Used to store all the religious data for a month
        /// </summary>
        public List<ReligiousDateDetails> ReligiousDateDetails { get; set; }
    }

    public class MonthWiseDataModel
    {
        public string Date { get; set; }
        public string Day { get; set; }
        public string Festival { get; set; }
        public string MonthNameInHindi { get; set; }
        public string Tithi { get; set; }
    }
}
