/*
 * Moves app setting records between AppSetting objects and database rows using the helpers
 * inherited from AbstractDao. The constructor binds the instance to one connection string and type
 * through initConnection. Every read builds a command string and passes it to
 * getAppSettingsBySqlString, which fetches rows with getRowsBySqlString and converts each one.
 * Single-item reads return null unless exactly one row matched. Writes flatten an AppSetting into
 * a column-keyed dictionary for the base add and update helpers, and deletes send a command string
 * to executeSQL with no result.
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
    /// Gets its connection and its row and record helpers from AbstractDao, so the constructor's
    /// initConnection call must run before any query.
    /// </summary>
    class AppSettingDao : AbstractDao
    {
        /// <summary>
        /// Table names; the same three constants are declared in each DAO class of this namespace.
        /// </summary>
        private const string APP_SETTING = "app_setting";
        private const string APP_VERSION = "app_version";
        private const string BAN = "app_ban";

        public AppSettingDao(string connectionString, string connectionType)
        {
            this.init(connectionString, connectionType);
        }

        private void init(string connectionString, string connectionType)
        {
            initConnection(connectionString, connectionType);
        }

        /// <summary>
        /// Wraps dbName and key in backticks and joins them with a dot, so "cfg" and "x" become
        /// `cfg`.`x`, and uses that as the command text.
        /// </summary>
        public AppSetting getAppSettingByKey(string dbName, string key)
        {
            string sql = "`" + dbName + "`.`" + key + "`";
            AppSetting[] appSettings = getAppSettingsBySqlString(sql);

            // Zero rows or two or more rows both give null, so a caller cannot tell a missing key
            // from an ambiguous one.
            bool check = appSettings.Length == 1;
            AppSetting appSetting = check ? appSettings[0] : null;

            return appSetting;
        }

        /// <summary>
        /// Keys are the column names that convertRowToAppSetting reads back, and id is included, so
        /// insert and update dictionaries carry the object's id as well.
        /// </summary>
        private Dictionary<string, object> convertToDictionary(AppSetting appSetting)
        {
            Dictionary<string, object> map = new Dictionary<string, object>();

            map.Add("id", appSetting.getId());

            map.Add("application_name", appSetting.getApplicationName());
            map.Add("code", appSetting.getCode());
            map.Add("value", appSetting.getValue());

            map.Add("type", appSetting.getType());
            map.Add("page", appSetting.getPage());
            map.Add("control_name", appSetting.getControlName());
            map.Add("property_name", appSetting.getPropertyName());

            return map;
        }

        /// <summary>
        /// Reads each column by name with the DataRow indexer, which throws if the result set lacks
        /// any of these eight columns. AppVersionDao's converter checks each column first instead.
        /// </summary>
        private AppSetting convertRowToAppSetting(DataRow row)
        {
            AppSetting appSetting = new AppSetting();

            appSetting.setApplicationName(Methods.convertToType<string>(row["application_name"]));
            appSetting.setCode(Methods.convertToType<string>(row["code"]));
            appSetting.setValue(Methods.convertToType<string>(row["value"]));


            appSetting.setType(Methods.convertToType<string>(row["type"]));
            appSetting.setPage(Methods.convertToType<string>(row["page"]));
            appSetting.setControlName(Methods.convertToType<string>(row["control_name"]));
            appSetting.setPropertyName(Methods.convertToType<string>(row["property_name"]));

            // The id is converted to int through the same Methods.convertToType helper used for
            // the string columns.
            appSetting.setId(Methods.convertToType<int>(row["id"]));

            return appSetting;
        }

        /// <summary>
        /// Returns an empty array, not null, when no rows come back, because
        /// getAppSettingsBySqlString always builds an array from a list.
        /// </summary>
        public AppSetting[] getAppSettings()
        {
            string sqlString = "";
            AppSetting[] keyValues = getAppSettingsBySqlString(sqlString);

            return keyValues;
        }

        /// <summary>
        /// The id is appended to the command text as its decimal form, for example 42 becomes "42".
        /// </summary>
        public AppSetting getAppSettingById(int id)
        {
            string sqlString = "" + id;
            AppSetting keyValue = getAppSettingBySqlString(sqlString);

            return keyValue;
        }

        /// <summary>
        /// Joins the ids with commas, so {3, 7} becomes "3,7", and places that list in the command.
        /// An empty array joins to an empty list.
        /// </summary>
        public AppSetting[] getAppSettingsByIds(int[] ids)
        {
            string idsString = string.Join(",", Methods.convertToStringArray(ids));

            string sqlString = "" + (idsString + "");
            AppSetting[] keyValues = getAppSettingsBySqlString(sqlString);

            return keyValues;
        }

        /// <summary>
        /// Builds the id list the same way as getAppSettingsByIds, so the same ids select and
        /// delete the same rows.
        /// </summary>
        public void deleteAppSettingsByIds(int[] ids)
        {
            string idsString = string.Join(",", Methods.convertToStringArray(ids));

            string sqlString = "" + (idsString + "");
            this.executeSQL(sqlString);
        }

        /// <summary>
        /// Joins the names with a fixed separator and wraps them in a fixed prefix and suffix. The
        /// delete method below builds the string identically.
        /// </summary>
        public AppSetting[] getAppSettingsByApplicationNames(string[] applicationNames)
        {
            string value = string.Join("ŠŇ", applicationNames);
            string sqlString = "ł" + (value + "Š");
            AppSetting[] appSettings = this.getAppSettingsBySqlString(sqlString);

            return appSettings;
        }

        public void deleteAppSettingsByApplicationNames(string[] applicationNames)
        {
            string value = string.Join("ŠŇ", applicationNames);
            string sqlString = "ł" + (value + "Š");
            this.executeSQL(sqlString);
        }

        /// <summary>
        /// Built like the application-name query but with no prefix, only the separator and suffix.
        /// </summary>
        public AppSetting[] getAppSettingsByCodes(string[] codes)
        {
            string value = string.Join("ŠŇ", codes);
            string sqlString = "" + (value + "Š");
            AppSetting[] appSettings = this.getAppSettingsBySqlString(sqlString);

            return appSettings;
        }

        public void deleteAppSettingsByCodes(string[] codes)
        {
            string value = string.Join("ŠŇ", codes);
            string sqlString = "" + (value + "Š");
            this.executeSQL(sqlString);
        }

        /// <summary>
        /// Returns the only match, or null when the query returns zero rows or more than one.
        /// </summary>
        private AppSetting getAppSettingBySqlString(string sqlString)
        {
            AppSetting appSetting = null;

            AppSetting[] appSettings = this.getAppSettingsBySqlString(sqlString);

            bool check = appSettings.Length == 1;
            appSetting = check ? appSettings[0] : null;

            return appSetting;
        }

        /// <summary>
        /// Keeps the row order of the result set, converting rows one at a time in index order.
        /// </summary>
        private AppSetting[] getAppSettingsBySqlString(string sqlString)
        {
            DataRow[] rows = this.getRowsBySqlString(sqlString);

            List<AppSetting> appSettingList = new List<AppSetting>();

            for (int i = 0; i < rows.Length; i++)
            {
                DataRow row = rows[i];
                appSettingList.Add(this.convertRowToAppSetting(row));
            }

            AppSetting[] appSettings = appSettingList.ToArray();

            return appSettings;
        }

        /// <summary>
        /// Sends a fixed command with no filter values; nothing is returned or caught, so any
        /// failure reaches the caller.
        /// </summary>
        public void deleteAppSettings()
        {
            string sqlString = "";
            executeSQL(sqlString);
        }

        /// <summary>
        /// The id selects the row in the command text, and the full dictionary, including id,
        /// supplies the new column values.
        /// </summary>
        public void updateAppSetting(AppSetting appSetting)
        {
            string sqlString = "" + appSetting.getId();
            this.updateSqlRecordBySqlString(sqlString, this.convertToDictionary(appSetting));
        }

        /// <summary>
        /// Returns whatever integer addSQLRecord reports for the single inserted record.
        /// </summary>
        public int addAppSetting(AppSetting appSetting)
        {
            return this.addSQLRecord("", this.convertToDictionary(appSetting));
        }

        /// <summary>
        /// Converts each setting and inserts them all in one addSQLRecords call. The returned array
        /// is always new int[0], whatever the number of records inserted.
        /// </summary>
        public int[] addAppSettings(AppSetting[] appSettings)
        {
            List<Dictionary<string, object>> sqlRecordList = new List<Dictionary<string, object>>();
            for (int j = 0; j < appSettings.Length; j++)
            {
                AppSetting appSetting = appSettings[j];
                
                sqlRecordList.Add(this.convertToDictionary(appSetting));                
            }

            this.addSQLRecords("", sqlRecordList.ToArray());
            
            int[] ids = new int[0];
            return ids;
        }

        /// <summary>
        /// Replaces one fixed character in the keywords with a two-character sequence, then
        /// substitutes the keywords into a built command template. Null keywords throw on the first
        /// Replace.
        /// </summary>
        public AppSetting[] searchAppSettingsByKeywords(string keywords)
        {
            keywords = keywords.Replace("ª", "ªh");

            string sqlString = "";
            sqlString += "";
            sqlString += "\u00ADf";
            sqlString = sqlString.Replace("", keywords);

            AppSetting[] appSettings = this.getAppSettingsBySqlString(sqlString);
            return appSettings;
        }
    }
}
