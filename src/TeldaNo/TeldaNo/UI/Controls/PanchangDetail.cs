/*
 * Plain data holder of three settable string properties, with no logic or validation.
 */
namespace TeldaNo.UI.Controls
{
    public class PanchangDetail
    {
        public string DateInPattern { get; set; }
        public string PanchagSubheading { get; set; }
        public string PanchangSubheadingDetail { get; set; }
    }
}
