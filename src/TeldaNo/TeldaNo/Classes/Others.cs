/*
 * Holds seven miscellaneous string values for one record under an integer Id. Globals keeps a list
 * of these in GetOthers.
 */
namespace TeldaNo.Classes
{
    public class Others
    {
        public int Id { get; set; }

        public string AnandadiYoga { get; set; }

        public string Homahuti { get; set; }

        public string DishaShool { get; set; }

        public string RahuVasa { get; set; }

        public string AgniVasa { get; set; }

        public string ChandraVasa { get; set; }

        public string Choghadiya { get; set; }
    }
}
