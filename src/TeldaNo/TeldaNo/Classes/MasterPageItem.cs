/*
 * One menu entry, made of a number, a title and an icon name.
 */
namespace TeldaNo.Classes
{
    public class MasterPageItem
    {
        public int id { get; set; }

        public string Title { get; set; }

        public string Icon { get; set; }
    }
}
