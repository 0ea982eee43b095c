/*
 * Carries every value for one day in a single flat record of strings under an integer Id, with
 * Year and Month also stored as text. Each property of PanchangDetails,
 * CalculationRelatedToSunAndMoon, AuspiciousTime, InauspiciousTime, FastAndFestivals and Others
 * has a same-named property here, so all six groups can be filled from one instance. Samvata,
 * FullDate and PanchangYoga appear on none of those six types.
 */
namespace TeldaNo.Classes
{
    public class ReligiousDateDetails
    {
        public int Id { get; set; }

        public string Year { get; set; }

        public string Month { get; set; }

        /// <summary>
        /// Also present on Festival and MonthDetails; it is the one property name those three types
        /// share.
        /// </summary>
        public string DateInPattern { get; set; }

        public string FullDate { get; set; }

        public string Tithi { get; set; }

        public string Paksha { get; set; }

        public string FestivalName { get; set; }

        public string Nakshatra { get; set; }

        /// <summary>
        /// Yoga and PanchangYoga are separate fields. PanchangDetails and FastAndFestivals each
        /// have a Yoga, but neither has PanchangYoga.
        /// </summary>
        public string Yoga { get; set; }

        public string Var { get; set; }

        public string PanchangYoga { get; set; }

        public string Suryodaya { get; set; }

        public string Suryast { get; set; }

        public string Chandrodaya { get; set; }

        public string Chandrast { get; set; }

        public string Samvata { get; set; }

        public string Moola { get; set; }

        public string Bhadra { get; set; }

        public string SunSign { get; set; }

        public string MoonSign { get; set; }

        public string Firstkaran { get; set; }

        public string SecondKaran { get; set; }

        public string Panchaka { get; set; }

        public string Maah { get; set; }

        public string Abhijit { get; set; }

        public string Ayan { get; set; }

        public string Ritu { get; set; }

        public string GodhuliMuhurata { get; set; }

        public string SayahnaSandhya { get; set; }

        public string ViajayaMuhurata { get; set; }

        public string NishitaMuhurta { get; set; }

        public string BrahmaMuhurta { get; set; }

        public string PratahSandhya { get; set; }

        public string RahuKalam { get; set; }

        public string GulikaiKalam { get; set; }

        public string Yamganda { get; set; }

        public string DurMuhurtam { get; set; }

        public string Varjyam { get; set; }

        public string AnandadiYoga { get; set; }

        public string Homahuti { get; set; }

        public string DishaShool { get; set; }

        public string RahuVasa { get; set; }

        public string AgniVasa { get; set; }

        public string ChandraVasa { get; set; }

        public string Choghadiya { get; set; }

        public string Dinamana { get; set; }

        public string Ratrimana { get; set; }
    }
}
