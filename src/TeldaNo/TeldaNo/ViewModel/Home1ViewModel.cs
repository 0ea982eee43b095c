/*
 * View model that keeps the number picker dialog it is given, plus a Date that starts at today's
 * date.
 */
using System;
using TeldaNo.Interfaces;

namespace TeldaNo.ViewModel
{
    public class Home1ViewModel
    {
        readonly INumberPickerDialog _numberPickerDialog;

        public Home1ViewModel(INumberPickerDialog numberPickerDialog)
        {
            _numberPickerDialog = numberPickerDialog;
        }

        public DateTime Date { get; set; } = DateTime.Today;
    }
}
