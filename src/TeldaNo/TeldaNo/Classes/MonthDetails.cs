/*
 * Describes one calendar day, with day, date, month, year and DateInPattern all held as strings.
 */
namespace TeldaNo.Classes
{
    public class MonthDetails
    {
        public string Day { get; set; }

        public string Date { get; set; }

        public string Month { get; set; }

        public string Year { get; set; }

        public string DateInPattern { get; set; }
    }
}
