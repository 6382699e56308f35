/*
 * Moves app version records between AppVersion objects and rows of the app_version table. Unlike
 * the other two DAOs, most reads call AbstractDao helpers that take the table name and a column
 * (all rows, by primary key, by a joined parameter list, by a single column value). The row
 * converter only sets the fields whose columns are present. Update and delete-all catch any
 * exception and report it as a false result, while the delete-by-list methods pass through the
 * integer from the base helper. Inserts still go through addSQLRecord and addSQLRecords with
 * dictionaries from convertToDictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using Shareable.dao;
using Shareable.domain;

using System.Data.SqlClient;
using System.Data.OracleClient;
using MySql.Data.MySqlClient;
using System.Data.SQLite;

namespace Shareable.daos
{
    /// <summary>
    /// Bound to one connection at construction; APP_VERSION is the table name passed to every
    /// table-based helper call here.
    /// </summary>
    class AppVersionDao : AbstractDao
    {
        private const string APP_SETTING = "app_setting";
        private const string APP_VERSION = "app_version";
        private const string BAN = "app_ban";

        public AppVersionDao(string connectionString, string connectionType)
        {
            this.init(connectionString, connectionType);
        }

        private void init(string connectionString, string connectionType)
        {
            initConnection(connectionString, connectionType);
        }

        /// <summary>
        /// Produces eight keys matching the columns convertRowToAppVersion looks for, id included.
        /// </summary>
        private Dictionary<string, object> convertToDictionary(AppVersion appVersion)
        {
            Dictionary<string, object> map = new Dictionary<string, object>();

            map.Add("id", appVersion.getId());

            map.Add("application_name", appVersion.getApplicationName());
            map.Add("db_version_id", appVersion.getDbVersionId());
            map.Add("name", appVersion.getName());

            map.Add("path_dev", appVersion.getPathDev());
            map.Add("path_release", appVersion.getPathRelease());
            map.Add("hidden", appVersion.getHidden());

            map.Add("md5", appVersion.getMd5());

            return map;
        }

        /// <summary>
        /// Tests each column with DataColumnCollection.Contains before reading, so a result set
        /// with only some columns gives an object whose other setters are never called.
        /// </summary>
        private AppVersion convertRowToAppVersion(DataRow row)
        {
            var columns = row.Table.Columns;

            AppVersion appVersion = new AppVersion();

            if (columns.Contains("id"))
                appVersion.setId(Methods.convertToType<int>(row["id"]));

            if (columns.Contains("application_name"))
                appVersion.setApplicationName(Methods.convertToType<string>(row["application_name"]));
            // Stored as float, so a version such as 1.5 keeps its fraction after conversion.
            if (columns.Contains("db_version_id"))
                appVersion.setDbVersionId(Methods.convertToType<float>(row["db_version_id"]));

            if (columns.Contains("md5"))
                appVersion.setMd5(Methods.convertToType<string>(row["md5"]));

            if (columns.Contains("name"))
                appVersion.setName(Methods.convertToType<string>(row["name"]));
            // Converted to bool; getAppVersionsByHidden filters on this same column.
            if (columns.Contains("hidden"))
                appVersion.setHidden(Methods.convertToType<bool>(row["hidden"]));

            if (columns.Contains("path_dev"))
                appVersion.setPathDev(Methods.convertToType<string>(row["path_dev"]));
            if (columns.Contains("path_release"))
                appVersion.setPathRelease(Methods.convertToType<string>(row["path_release"]));

            return appVersion;
        }

        /// <summary>
        /// Loads every row of the table and converts them in order; an empty table yields an empty
        /// array.
        /// </summary>
        public AppVersion[] getAppVersions()
        {
            var rows = getAllRowsByTableName(APP_VERSION);
            var exeVers = getAppVersionsByRows(rows);

            return exeVers;
            

        }
        
        /// <summary>
        /// The row from getRowByPK goes straight into conversion with no null or count check,
        /// unlike the single lookups built on the SqlString helpers.
        /// </summary>
        public AppVersion getAppVersionById(int id)
        {
            var row = getRowByPK(APP_VERSION, "id", id);
            var exeVer = this.convertRowToAppVersion(row);

            return exeVer;
            
        }

        /// <summary>
        /// Any exception from the update, of any type, becomes a false result, and the exception
        /// itself is discarded.
        /// </summary>
        public bool updateAppVersion(AppVersion appVersion)
        {
            bool check = true;

            try
            {
                this.updateRecordByPK(APP_VERSION, "id", appVersion.getId(), convertToDictionary(appVersion));
            }
            catch
            {
                check = false;
            }

            return check;
            
        }

        /// <summary>
        /// Ids are joined with commas, e.g. {3, 7} gives "3,7", and passed as the parameter list
        /// for the id column with an empty final argument.
        /// </summary>
        public AppVersion[] getAppVersionsByIds(int[] ids)
        {
            string value = string.Join(",", Methods.convertToStringArray<int>(ids));
            var rows = this.getRowsByColNameAndParameters(APP_VERSION, "id", value, "");
            var exeVers = this.getAppVersionsByRows(rows);

            return exeVers;

        }

        /// <summary>
        /// Returns the integer reported by deleteRowsByColNameAndParameters unchanged, with the id
        /// list built exactly as in getAppVersionsByIds.
        /// </summary>
        public int deleteAppVersionsByIds(int[] ids)
        {
            string value = string.Join(",", Methods.convertToStringArray<int>(ids));
            var res = this.deleteRowsByColNameAndParameters(APP_VERSION, "id", value);
            
            return res;
        }

        /// <summary>
        /// Names are joined with a fixed separator and passed as the parameter list for
        /// application_name; the delete method below builds the same value.
        /// </summary>
        public AppVersion[] getAppVersionsByApplicationNames(string[] applicationNames)
        {
            string value = "" + string.Join("ŠŇ", applicationNames) + "";
            var rows = this.getRowsByColNameAndParameters(APP_VERSION, "application_name", value, "");
            var exeVers = this.getAppVersionsByRows(rows);

            return exeVers;
        }

        public int deleteAppVersionsByApplicationNames(string[] applicationNames)
        {
            string value = "" + string.Join("ŠŇ", applicationNames) + "";
            var res = this.deleteRowsByColNameAndParameters(APP_VERSION, "application_name", value);
            
            return res;
        }
        
        /// <summary>
        /// Passes the bool as the value matched against the hidden column.
        /// </summary>
        public AppVersion[] getAppVersionsByHidden(bool hidden)
        {
            var rows = this.getRowsByColumnName(APP_VERSION, "hidden", hidden);
            var exeVers = this.getAppVersionsByRows(rows);

            return exeVers;
        }

        /// <summary>
        /// Returns the only match, or null for zero or several rows.
        /// </summary>
        private AppVersion getAppVersionBySqlString(string sqlString)
        {
            AppVersion appVersion = null;

            AppVersion[] appVersions = this.getAppVersionsBySqlString(sqlString);

            bool check = appVersions.Length == 1;
            appVersion = check ? appVersions[0] : null;

            return appVersion;
        }

        /// <summary>
        /// Shares getAppVersionsByRows with the table-based reads, so every path converts rows the
        /// same way.
        /// </summary>
        private AppVersion[] getAppVersionsBySqlString(string sqlString)
        {
            DataRow[] rows = this.getRowsBySqlString(sqlString);
            var exeVers = this.getAppVersionsByRows(rows);

            return exeVers;
        }

        /// <summary>
        /// Returns true when the delete completes and false if it throws for any reason.
        /// </summary>
        public bool deleteAppVersions()
        {
            bool check = true;

            try
            {
                this.deleteAllRowsByTableName(APP_VERSION);
            }
            catch
            {
                check = false;
            }

            return check;
        }

        /// <summary>
        /// Returns the integer from addSQLRecord for the one record inserted.
        /// </summary>
        public int addAppVersion(AppVersion appVersion)
        {
            return this.addSQLRecord("", this.convertToDictionary(appVersion));
        }

        /// <summary>
        /// Inserts every record in a single addSQLRecords call; the returned array is always empty
        /// regardless of input size.
        /// </summary>
        public int[] addAppVersions(AppVersion[] appVersions)
        {
            List<Dictionary<string, object>> records = new List<Dictionary<string, object>>();
            for (int j = 0; j < appVersions.Length; j++)
            {
                AppVersion appVersion = appVersions[j];
                Dictionary<string, object> record = this.convertToDictionary(appVersion);

                records.Add(record);
            }

            this.addSQLRecords("", records.ToArray());

            int[] ids = new int[0];
            
            return ids;

        }

        /// <summary>
        /// Replaces one fixed character in the keywords with a two-character sequence, then
        /// substitutes them into a built template. Null keywords throw on the first Replace.
        /// </summary>
        public AppVersion[] searchAppVersionsByKeywords(string keywords)
        {
            keywords = keywords.Replace("ª", "ªh");

            string sqlString = "";
            sqlString += "";
            sqlString += "\u00ADf";
            sqlString = sqlString.Replace("", keywords);

            AppVersion[] appVersions = this.getAppVersionsBySqlString(sqlString);
            return appVersions;
        }

        /// <summary>
        /// Converts rows in index order, so the result keeps the query's ordering.
        /// </summary>
        private AppVersion[] getAppVersionsByRows(DataRow[] rows)
        {
            List<AppVersion> appVersionList = new List<AppVersion>();

            for (int i = 0; i < rows.Length; i++)
            {
                DataRow row = rows[i];
                appVersionList.Add(this.convertRowToAppVersion(row));
            }

            AppVersion[] appVersions = appVersionList.ToArray();

            return appVersions;

        }

    }
}
