/*
 * Pairs a festival name with a DateInPattern string. Globals.GetFestivals holds these.
 */
namespace TeldaNo.Classes
{
    public class Festival
    {
        public string DateInPattern { get; set; }

        public string FestivalName { get; set; }
    }
}
