/*
 * Pairs a festival name with a Yoga string under an integer Id.
 */
namespace TeldaNo.Classes
{
    public class FastAndFestivals
    {
        public int Id { get; set; }

        public string FestivalName { get; set; }

        public string Yoga { get; set; }
    }
}
