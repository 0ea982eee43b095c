/*
 * Holds seven auspicious-period values for one record as plain strings under an integer Id.
 * Globals keeps a list of these in GetAuspicious.
 */
namespace TeldaNo.Classes
{
    public class AuspiciousTime
    {
        public int Id { get; set; }

        public string Abhijit { get; set; }

        public string GodhuliMuhurata { get; set; }

        public string SayahnaSandhya { get; set; }

        public string ViajayaMuhurata { get; set; }

        public string NishitaMuhurta { get; set; }

        public string BrahmaMuhurta { get; set; }

        public string PratahSandhya { get; set; }
    }
}
