/*
 * Maps Log objects to and from rows of the app_log table using the connection and query helpers
 * inherited from AbstractDao. Every read goes through getRecordsFromSqlString, which turns each
 * returned DataRow into a Log with convertToLog. Writes go the other way, flattening a Log into a
 * column-name dictionary with convertToDictionary. Filter methods join their arguments into a SQL
 * string, passing string arguments through escapeValues first. The constructor opens the
 * connection, so any instance is ready to query.
 */
using System;
using System.Collections.Generic;
using Shareable.domain;
using System.Data;

namespace Shareable.dao
{
    class LogMysqlSQLiteDao:AbstractDao
    {
        private const String TABLE_NAME = "app_log";

        /// <summary>
        /// The connection is initialised here so that every later query and write on this instance
        /// can use it without a separate setup call.
        /// </summary>
        public LogMysqlSQLiteDao(String connectionString, String connectionType)
        {
            initConnection(connectionString, connectionType);
        }

        /// <summary>
        /// The keys must match the column names that convertToLog reads back, or a round trip would
        /// lose fields. Dictionary.Add throws on a repeated key, so each column may appear only
        /// once.
        /// </summary>
        private Dictionary<String, Object> convertToDictionary(Log log)
        {
            Dictionary<String, Object> data = new Dictionary<string, object>();
            data.Add("id", log.getId());
            data.Add("created_date", log.getCreatedDate());
            data.Add("application_name", log.getApplicationName());
            data.Add("log_type", log.getLogType());
            data.Add("description", log.getDescription());
            data.Add("user_hostname", log.getUserHostname());
            data.Add("user_ip", log.getUserIp());
            data.Add("user_agent", log.getUserAgent());
            data.Add("title", log.getTitle());
            return data;
        }

        /// <summary>
        /// The DataRow string indexer throws if a named column is missing from the result, so every
        /// query feeding this must return all nine columns.
        /// </summary>
        private Log convertToLog(DataRow row)
        {
            Log log = new Log();
            log.setId(Methods.toInt(row["id"]));
            log.setCreatedDate(Methods.toDateTime(row["created_date"]));
            log.setApplicationName(Methods.toString(row["application_name"]));
            log.setLogType(Methods.toString(row["log_type"]));
            log.setDescription(Methods.toString(row["description"]));
            log.setUserHostname(Methods.toString(row["user_hostname"]));
            log.setUserIp(Methods.toString(row["user_ip"]));
            log.setUserAgent(Methods.toString(row["user_agent"]));
            log.setTitle(Methods.toString(row["title"]));

            return log;
        }

        /// <summary>
        /// Doubles each single quote so a value cannot end a quoted SQL literal early; for example
        /// it's becomes it''s. Null entries stay null, and the result is a new array, leaving the
        /// input unchanged. A null array throws when its Length is read.
        /// </summary>
        private String[] escapeValues(String[] values)
        {
            String[] escaped = new String[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                escaped[i] = values[i] == null ? null : values[i].Replace("'", "''");
            }
            return escaped;
        }

        public Log[] getAll()
        {
            String sqlString = TABLE_NAME + "";
            return getRecordsFromSqlString(sqlString);
        }

        public Log get(int id)
        {
            String sqlString = TABLE_NAME + "" + id.ToString();
            return getRecordFromSqlString(sqlString);
        }
        public Log[] getByIds(int[] ids)
        {
            // Integer ids are converted to strings without escaping, because their text form
            // contains no quote characters.
            String idStr = String.Join("", Methods.convertToStringArray(ids));
            String sqlString = TABLE_NAME + "" + idStr + "";
            return getRecordsFromSqlString(sqlString);
        }


        public void deleteByIds(int[] ids)
        {
            String idStr = String.Join("", Methods.convertToStringArray(ids));
            String sqlString = TABLE_NAME + "" + idStr + "";
            executeSQL(sqlString);
        }

        public Log[] getByApplicationNames(String[] applicationNames)
        {
            String namesStr = String.Join("", escapeValues(applicationNames));
            String sqlString = TABLE_NAME + "" + namesStr + "";
            return getRecordsFromSqlString(sqlString);
        }
        public void deleteByApplicationNames(String[] applicationNames)
        {
            String namesStr = String.Join("", escapeValues(applicationNames));
            String sqlString = TABLE_NAME + "" + namesStr + "";
            executeSQL(sqlString);
        }

        public Log[] getByLogTypes(String[] logTypes)
        {
            String typesStr = String.Join("", escapeValues(logTypes));
            String sqlString = TABLE_NAME + "" + typesStr + "";
            return getRecordsFromSqlString(sqlString);
        }
        public void deleteByLogTypes(String[] logTypes)
        {
            String typesStr = String.Join("", escapeValues(logTypes));
            String sqlString = TABLE_NAME + "" + typesStr + "";
            executeSQL(sqlString);
        }

        /// <summary>
        /// Returns a Log only when exactly one row matches. Zero rows, or two or more rows with the
        /// same id, both give null rather than the first match.
        /// </summary>
        private Log getRecordFromSqlString(String sqlString)
        {
            Log log = null;
            Log[] logs = getRecordsFromSqlString(sqlString);
            bool findLog = logs.Length == 1;
            if (findLog)
            {
                log = logs[0];
            }
            return log;
        }

        /// <summary>
        /// Rows are converted in the order the query returns them, so callers see the database's
        /// ordering.
        /// </summary>
        private Log[] getRecordsFromSqlString(String sqlString)
        {
            DataRow[] records = getRowsBySqlString(sqlString);
            List<Log> logs = new List<Log>();
            for(int i=0;i< records.Length;i++)
            {
                DataRow row = records[i];
                logs.Add(convertToLog(row));
            }
            return logs.ToArray();
        }

        public void deleteAllRecords()
        {
            String sqlString = TABLE_NAME + "";
            executeSQL(sqlString);
        }

        public void update(Log log)
        {
            // The id selects the row to change. The dictionary also carries the id, so the stored
            // id is written with the same value.
            String sqlString = TABLE_NAME + "" + log.getId();
            updateSqlRecordBySqlString(sqlString, convertToDictionary(log));
        }

        public int add(Log log)
        {
            // Returns whatever integer addSQLRecord reports for the insert.
            return addSQLRecord(TABLE_NAME + "", convertToDictionary(log));
        }

        public int[] addLogs(Log[] logs)
        {
            List<Dictionary<String, Object>> datas = new List<Dictionary<string, object>>();
            // Each Log becomes one dictionary, so all of them are passed to addSQLRecords in a
            // single call.
            for(int i = 0; i < logs.Length; i++)
            {
                Log log = logs[i];
                datas.Add(convertToDictionary(log));
            }
            addSQLRecords(TABLE_NAME + "", datas.ToArray());
            int[] result = new int[0];
            return result;
        }

        public Log[] reverseSearch(String keywords)
        {
            String sqlString = TABLE_NAME + "";
            // Quotes are doubled here, as in escapeValues, before the keywords are placed into the
            // SQL text. A null keywords argument throws at this Replace call.
            keywords = keywords.Replace("'", "''");
            sqlString += "";
            sqlString += "";
            sqlString = sqlString.Replace("", keywords);
            return getRecordsFromSqlString(sqlString);
        }
    }
}
