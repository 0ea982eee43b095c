/*
 * Implements ISQLite on Android over the single SQLite file at Globals.DbAndroidPath. When that
 * file is absent, GetConnectionWithCreateDatabase builds it from the bundled SQL script, so it
 * must run before the readers and writers find any tables. Every other method opens its own
 * connection, does one sqlite-net table operation and disposes the connection, so calls share no
 * connection. Rows map to the classes in TeldaNo.Classes by their names.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SQLite;
using TeldaNo.Classes;
using TeldaNo.Interfaces;
using Xamarin.Forms;

[assembly: Dependency(typeof(TeldaNo.Droid.SQLite_Android))]
namespace TeldaNo.Droid
{
    public class SQLite_Android : ISQLite
    {
        /// <summary>
        /// sqlite-net opens read-write and creates the file when it is missing. A path with no file
        /// therefore gives an empty database.
        /// </summary>
        SQLiteConnection GetConnection()
        {
            return new SQLiteConnection(Globals.DbAndroidPath);
        }

        /// <summary>On first start, creates the database from the shipped asset Assets/Panchang_Hi1.sql.</summary>
        public SQLiteConnection GetConnectionWithCreateDatabase()
        {
            string path = Globals.DbAndroidPath;
            // The file's existence is the only sign that the database has been built. Opening a
            // connection first would create an empty file and cause the script to be skipped.
            if (!File.Exists(path))
            {
                string folder = Path.GetDirectoryName(path);
                // GetDirectoryName gives an empty string for a bare file name, and CreateDirectory
                // throws when given one.
                if (folder.Length > 0)
                {
                    Directory.CreateDirectory(folder);
                }
                string script;
                using (var reader = new StreamReader(Android.App.Application.Context.Assets.Open("Panchang_Hi1.sql")))
                {
                    script = reader.ReadToEnd();
                }
                try
                {
                    using (var conn = GetConnection())
                    {
                        // sqlite3_exec runs each statement of the script in turn.
                        var result = (SQLite3.Result)SQLitePCL.raw.sqlite3_exec(conn.Handle, script);
                        // sqlite3_exec stops at the first failing statement. Statements that ran
                        // before it stay in the file until the catch below deletes it.
                        if (result != SQLite3.Result.OK)
                        {
                            throw SQLiteException.New(result, SQLite3.GetErrmsg(conn.Handle));
                        }
                    }
                }
                catch
                {
                    // Deleting the partly built file makes the next start run the whole script
                    // again, instead of finding the file and treating an incomplete database as
                    // ready.
                    File.Delete(path);
                    throw;
                }
            }
            // Returns a new connection even after the script has run, because the one above was
            // disposed. The caller owns this connection and must dispose it.
            return GetConnection();
        }

        List<T> ReadTable<T>() where T : new()
        {
            using (var conn = GetConnection())
            {
                // ToList runs the query before the using block disposes the connection. A lazy
                // query returned instead would read from a closed connection.
                return conn.Table<T>().ToList();
            }
        }

        T FirstRow<T>() where T : new()
        {
            using (var conn = GetConnection())
            {
                // Gives null for an empty table. A table that does not exist throws
                // SQLiteException instead.
                return conn.Table<T>().FirstOrDefault();
            }
        }

        void Run(System.Action<SQLiteConnection> action)
        {
            using (var conn = GetConnection())
            {
                action(conn);
            }
        }

        public List<ReligiousDateDetails> GetReligiousDateDetails()
        {
            return ReadTable<ReligiousDateDetails>();
        }

        public List<FestivalImageAndLink> GetFestivalImageAndLink()
        {
            return ReadTable<FestivalImageAndLink>();
        }

        public List<Festival> GetFestivals()
        {
            return ReadTable<Festival>();
        }

        /// <summary>The first row, or null; a missing table throws SQLiteException (no such table).</summary>
        public VersionInfo GetVersionInfo()
        {
            return FirstRow<VersionInfo>();
        }

        public void CreateVersionTable()
        {
            // sqlite-net's CreateTable creates the table only if it is missing, and adds any
            // missing columns to an existing table. It does not remove existing rows.
            Run(conn => conn.CreateTable<VersionInfo>());
        }

        public void InsertVersionInfo(VersionInfo versionInfo)
        {
            // VersionInfo has no primary key, so each call adds another row, and nothing here
            // removes earlier rows.
            Run(conn => conn.Insert(versionInfo));
        }

        public void CreateAppLikeTable()
        {
            Run(conn => conn.CreateTable<Applike>());
        }

        public void InsertAppLike(Applike applike)
        {
            Run(conn => conn.Insert(applike));
        }

        public Applike GetAppLike()
        {
            return FirstRow<Applike>();
        }

        public void UpdateAppLike(Applike applike)
        {
            // Update finds the row by the Id primary key. An object whose Id matches no row
            // changes nothing.
            Run(conn => conn.Update(applike));
        }

        public void CreateAppUpdateTable()
        {
            Run(conn => conn.CreateTable<AppUpdate>());
        }

        public void InsertAppUpdate(AppUpdate appUpdate)
        {
            Run(conn => conn.Insert(appUpdate));
        }

        public AppUpdate GetAppUpdate()
        {
            return FirstRow<AppUpdate>();
        }

        public void UpdateAppUpdate(AppUpdate appUpdate)
        {
            Run(conn => conn.Update(appUpdate));
        }
    }
}
