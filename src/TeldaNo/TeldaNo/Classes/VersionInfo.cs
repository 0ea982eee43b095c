/*
 * Row holding one version number, with no primary key.
 */
namespace TeldaNo.Classes
{
    public class VersionInfo
    {
        public double Version { get; set; }
    }
}
