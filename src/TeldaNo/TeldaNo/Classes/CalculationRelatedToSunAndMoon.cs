/*
 * Carries eleven string values for one record under an integer Id and has no logic of its own.
 * Globals keeps these in the GetCalculationRelatedToSunAndMoons list.
 */
namespace TeldaNo.Classes
{
    public class CalculationRelatedToSunAndMoon
    {
        public int Id { get; set; }

        public string Suryodaya { get; set; }

        public string Suryast { get; set; }

        public string Chandrodaya { get; set; }
       
        public string Chandrast { get; set; }

        public string SunSign { get; set; }

        public string MoonSign { get; set; }

        public string Ayan { get; set; }

        public string Maah { get; set; }

        public string Ritu { get; set; }

        public string Dinamana { get; set; }

        public string Ratrimana { get; set; }
    }
}
