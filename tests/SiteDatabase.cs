/*
 * Builds a temp SQLite file from schema/site.sqlite.sql beside the test binaries and runs SQL on
 * it, binding values to @p0, @p1 and so on. Every call opens and closes its own connection.
 */
using System;
using System.Data.SQLite;
using System.IO;

namespace Shareable.Tests
{
    // An SQLite file made from the library's site schema; rows go in with parameterized SQL.
    class SiteDatabase
    {
        public readonly string connectionString = "Data Source=" + Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

        public SiteDatabase()
        {
            execute(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema", "site.sqlite.sql")));
        }

        public int execute(string sql, params object[] values)
        {
            using (SQLiteConnection connection = new SQLiteConnection(connectionString))
            using (SQLiteCommand command = new SQLiteCommand(sql, connection))
            {
                connection.Open();
                for (int i = 0; i < values.Length; i++)
                {
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                }
                command.ExecuteNonQuery();
                return (int)connection.LastInsertRowId;
            }
        }

        public int addItem(int siteId, string key, string text) =>
            execute("INSERT INTO tblsiteitem (siteId, key, text, dateCreation, dateModification) VALUES (@p0, @p1, @p2, @p3, @p3)", siteId, key, text, DateTime.Now);

        public int addSite(string name) =>
            execute("INSERT INTO tblsite (name, dateCreation, dateModification) VALUES (@p0, @p1, @p1)", name, DateTime.Now);
    }
}
