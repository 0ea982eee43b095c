/*
 * Row read by GetFestivalImageAndLink: a festival name and its image source text.
 */
namespace TeldaNo.Classes
{
    public class FestivalImageAndLink
    {
        public string FestivalName { get; set; }

        public string ImageSource { get; set; }
    }
}
