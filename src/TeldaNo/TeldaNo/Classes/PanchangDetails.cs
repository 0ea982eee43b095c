/*
 * Holds one record's seven core string values, Tithi through Var, under an integer Id. A Tithi
 * string like this is what Globals.MoonNature takes.
 */
namespace TeldaNo.Classes
{
    public class PanchangDetails
    {
        public int Id { get; set; }

        public string Tithi { get; set; }

        public string Paksha { get; set; }

        public string Nakshatra { get; set; }

        public string Firstkaran { get; set; }

        public string SecondKaran { get; set; }

        public string Yoga { get; set; }

        public string Var { get; set; }
    }
}
