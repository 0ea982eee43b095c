/*
 * Holds eight inauspicious-period values for one record as plain strings under an integer Id.
 * Globals keeps a list of these in GetInauspicious.
 */
namespace TeldaNo.Classes
{
    public class InauspiciousTime
    {
        public int Id { get; set; }

        public string RahuKalam { get; set; }

        public string GulikaiKalam { get; set; }

        public string Yamganda { get; set; }

        public string DurMuhurtam { get; set; }

        public string Varjyam { get; set; }

        public string Bhadra { get; set; }

        public string Moola { get; set; }

        public string Panchaka { get; set; }
    }
}
