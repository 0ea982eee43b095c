using Xamarin.Forms;

namespace TeldaNo.UI.Controls
{
    /// <summary>One week row of the month grid; its columns match the weekday header of Home (2, seven *, 2).</summary>
    public class WeekOfDaysControls : Grid
    {
        public WeekOfDaysControls()
        {
            RowSpacing = 0;
            ColumnSpacing = 0;
            // Columns 0 and 8 are fixed 2-unit gutters; columns 1 to 7 share the width equally.
            ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2) });
            for (int day = 0; day < 7; day++)
            {
                ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            }
            ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2) });
        }

        /// <summary>
        /// No row or column is set here, so the day box keeps whatever Grid.Column it already
        /// carries (0 by default, the gutter).
        /// </summary>
        public void BindData(DayBoxWidget dayBox)
        {
            Children.Add(dayBox);
        }
    }
}
