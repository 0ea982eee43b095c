/*
 * Lists the database calls that the shared code makes through DependencyService. SQLite_Android
 * implements them, and GetConnectionWithCreateDatabase builds the database that the others read
 * and write. A table must exist, either from the script or from its Create…Table method, before
 * its Insert, Get or Update works.
 */
using System.Collections.Generic;
using SQLite;
using TeldaNo.Classes;

namespace TeldaNo.Interfaces
{
    public interface ISQLite
    {
        SQLiteConnection GetConnectionWithCreateDatabase();

        List<ReligiousDateDetails> GetReligiousDateDetails();

        List<FestivalImageAndLink> GetFestivalImageAndLink();

        List<Festival> GetFestivals();

        /// <summary>Null when the table is empty; throws SQLiteException when it does not exist.</summary>
        VersionInfo GetVersionInfo();

        void CreateVersionTable();

        void InsertVersionInfo(VersionInfo versionInfo);

        void CreateAppLikeTable();

        void InsertAppLike(Applike applike);

        Applike GetAppLike();

        void UpdateAppLike(Applike applike);

        void CreateAppUpdateTable();

        void InsertAppUpdate(AppUpdate appUpdate);

        AppUpdate GetAppUpdate();

        void UpdateAppUpdate(AppUpdate appUpdate);
    }
}
