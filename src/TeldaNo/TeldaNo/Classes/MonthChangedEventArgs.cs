/*
 * Event data holding the display start dates before and after a month change.
 */
using System;

namespace TeldaNo.Classes
{
    public class MonthChangedEventArgs : EventArgs
    {
        public DateTime OldDisplayStartDate { get; set; }

        public DateTime NewDisplayStartDate { get; set; }
    }
}
