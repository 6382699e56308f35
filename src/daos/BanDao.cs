/*
 * Moves ban records (username, IP address, expiry date, message) between Ban objects and database
 * rows, following the same pattern as AppSettingDao. Reads build a command string and convert the
 * fetched rows through getBansBySqlString, and single lookups return null unless exactly one row
 * matched. Unlike AppSettingDao, every delete and the update wrap their work in a catch-all and
 * return false on any exception instead of letting it propagate. Adds still throw to the caller.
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
    /// Uses the connection set up by initConnection in its constructor for every query and command
    /// below.
    /// </summary>
    class BanDao : AbstractDao
    {
        private const string APP_SETTING = "app_setting";
        private const string APP_VERSION = "app_version";
        private const string BAN = "app_ban";

        public BanDao(string connectionString, string connectionType)
        {
            this.init(connectionString, connectionType);
        }

        private void init(string connectionString, string connectionType)
        {
            initConnection(connectionString, connectionType);
        }

        /// <summary>
        /// Keys mirror the column names read back in convertRowToBan, including id.
        /// </summary>
        private Dictionary<string, object> convertToDictionary(Ban ban)
        {
            Dictionary<string, object> map = new Dictionary<string, object>();

            map.Add("id", ban.getId());

            map.Add("username", ban.getUsername());
            map.Add("ip_address", ban.getIpAddress());
            map.Add("expired_date", ban.getExpiredDate());
            map.Add("message", ban.getMessage());

            return map;
        }

        /// <summary>
        /// Reads every column by name without checking it exists, so a result set lacking one of
        /// these five columns throws. expired_date is converted to DateTime.
        /// </summary>
        private Ban convertRowToBan(DataRow row)
        {
            Ban ban = new Ban();

            ban.setUsername(Methods.convertToType<string>(row["username"]));
            ban.setIpAddress(Methods.convertToType<string>(row["ip_address"]));
            ban.setExpiredDate(Methods.convertToType<DateTime>(row["expired_date"]));
            ban.setMessage(Methods.convertToType<string>(row["message"]));

            ban.setId(Methods.convertToType<int>(row["id"]));

            return ban;
        }

        public Ban[] getBans()
        {
            string sqlString = "";
            Ban[] bans = getBansBySqlString(sqlString);

            return bans;
        }

        /// <summary>
        /// The id is appended as decimal text; the result is null unless exactly one row matches.
        /// </summary>
        public Ban getBanById(int id)
        {
            string sqlString = "" + id;
            Ban ban = getBanBySqlString(sqlString);

            return ban;
        }

        /// <summary>
        /// Ids are joined with commas, so {3, 7} becomes "3,7" inside the command.
        /// </summary>
        public Ban[] getBansByIds(int[] ids)
        {
            string idsString = string.Join(",", Methods.convertToStringArray(ids));

            string sqlString = "" + (idsString + "");
            Ban[] bans = getBansBySqlString(sqlString);

            return bans;
        }

        /// <summary>
        /// Both building and running the command are inside the try, so a failure at either step
        /// returns false.
        /// </summary>
        public bool deleteBansByIds(int[] ids)
        {
            bool check = true;

            try
            {
                string idsString = string.Join(",", Methods.convertToStringArray(ids));

                string sqlString = "" + (idsString + "");
                this.executeSQL(sqlString);
            }
            catch
            {
                check = false;
            }

            return check;
        }

        /// <summary>
        /// Joins addresses with a fixed separator inside a fixed prefix and suffix; the delete
        /// method below builds the same string.
        /// </summary>
        public Ban[] getBansByIpAddresss(string[] ipAddresss)
        {
            string value = string.Join("ŠŇ", ipAddresss);
            string sqlString = "ł" + (value + "Š");
            Ban[] bans = this.getBansBySqlString(sqlString);

            return bans;
        }

        public bool deleteBansByIpAddresss(string[] ipAddresss)
        {
            bool check = true;

            try
            {
                string value = string.Join("ŠŇ", ipAddresss);
                string sqlString = "ł" + (value + "Š");
                this.executeSQL(sqlString);
            }
            catch
            {
                check = false;
            }

            return check;
        }

        /// <summary>
        /// Built with the same separator, prefix and suffix as the IP address query.
        /// </summary>
        public Ban[] getBansByUsernames(string[] usernames)
        {
            string value = string.Join("ŠŇ", usernames);
            string sqlString = "ł" + (value + "Š");
            Ban[] bans = this.getBansBySqlString(sqlString);

            return bans;
        }

        public bool deleteBansByUsernames(string[] usernames)
        {
            bool check = true;

            try
            {
                string value = string.Join("ŠŇ", usernames);
                string sqlString = "ł" + (value + "Š");
                this.executeSQL(sqlString);
            }
            catch
            {
                check = false;
            }

            return check;
        }


        /// <summary>
        /// Returns the sole match, or null for zero or several rows.
        /// </summary>
        private Ban getBanBySqlString(string sqlString)
        {
            Ban ban = null;

            Ban[] bans = this.getBansBySqlString(sqlString);

            bool check = bans.Length == 1;
            ban = check ? bans[0] : null;

            return ban;
        }

        /// <summary>
        /// Every read converts its rows here, in result-set order, always returning an array.
        /// </summary>
        private Ban[] getBansBySqlString(string sqlString)
        {
            DataRow[] rows = this.getRowsBySqlString(sqlString);

            List<Ban> banList = new List<Ban>();

            for (int i = 0; i < rows.Length; i++)
            {
                DataRow row = rows[i];
                banList.Add(this.convertRowToBan(row));
            }

            Ban[] bans = banList.ToArray();

            return bans;
        }

        /// <summary>
        /// True only when executeSQL completes; any exception gives false.
        /// </summary>
        public bool deleteBans()
        {
            bool check = true;

            try
            {
                string sqlString = "";
                executeSQL(sqlString);
            }
            catch
            {
                check = false;
            }

            return check;
        }

        /// <summary>
        /// The id in the command text selects the row, and the dictionary supplies all five column
        /// values.
        /// </summary>
        public bool updateBan(Ban ban)
        {
            bool check = true;

            try
            {
                string sqlString = "" + ban.getId();
                this.updateSqlRecordBySqlString(sqlString, this.convertToDictionary(ban));
            }
            catch
            {
                check = false;
            }

            return check;
        }

        /// <summary>
        /// Not wrapped in a try, so insert failures reach the caller, unlike the deletes and
        /// update.
        /// </summary>
        public int addBan(Ban ban)
        {
            return this.addSQLRecord("", this.convertToDictionary(ban));
        }

        /// <summary>
        /// Inserts all bans in one addSQLRecords call and always returns a zero-length array.
        /// </summary>
        public int[] addBans(Ban[] bans)
        {
            List<Dictionary<string, object>> sqlRecordList = new List<Dictionary<string, object>>();

            for (int j = 0; j < bans.Length; j++)
            {
                Ban ban = bans[j];

                sqlRecordList.Add(this.convertToDictionary(ban));
            }

            this.addSQLRecords("", sqlRecordList.ToArray());

            int[] ids = new int[0];
            return ids;
        }

        /// <summary>
        /// Replaces one fixed character in the keywords with a two-character sequence before
        /// substituting them into a built template. Null keywords throw on the first Replace.
        /// </summary>
        public Ban[] searchBansByKeywords(string keywords)
        {
            keywords = keywords.Replace("ª", "ªh");

            string sqlString = "";
            sqlString += "";
            sqlString += "\u00ADf";
            sqlString = sqlString.Replace("", keywords);

            Ban[] bans = this.getBansBySqlString(sqlString);
            return bans;
        }
    }
}
