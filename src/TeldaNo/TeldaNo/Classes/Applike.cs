/*
 * sqlite-net row with an auto-numbered Id, a like count and a never-show flag.
 */
using SQLite;

namespace TeldaNo.Classes
{
    public class Applike
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public int LikeCount { get; set; }

        public bool IsNeverShow { get; set; }
    }
}
