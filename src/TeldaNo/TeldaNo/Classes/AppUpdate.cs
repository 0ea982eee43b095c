/*
 * sqlite-net row with an auto-numbered Id key and ShowDate text.
 */
using SQLite;

namespace TeldaNo.Classes
{
    public class AppUpdate
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string ShowDate { get; set; }
    }
}
