/*
 * A log entry: when it was created, for which application, its type, title and description, and
 * the user's host name, IP address and agent string. Each field has a get/set method pair and a
 * lower-case property that forwards to that pair, so both forms read and write the same field.
 * With Newtonsoft's default settings only the public properties are serialized, so the JSON keys
 * are the lower-case names.
 */
namespace Shareable.domain
{
    using System;

    [Serializable]
    public class Log
    {
        private int _id;
        /// <summary>
        /// Stays DateTime.MinValue until it is set, just as _id stays 0.
        /// </summary>
        private DateTime _createdDate;
        private string _applicationName;
        private string _logType;
        private string _description;
        private string _userHostname;
        private string _userIp;
        private string _userAgent;
        private string _title;

        /// <summary>
        /// The property and setId write the same field; code that looks members up by property
        /// name, as ObjectComparer does, must use the lower-case name.
        /// </summary>
        public int id { get { return getId(); } set { setId(value); } }
        public int getId() { return _id; }
        public void setId(int id) { _id = id; }

        public DateTime createdDate { get { return getCreatedDate(); } set { setCreatedDate(value); } }
        public DateTime getCreatedDate() { return _createdDate; }
        public void setCreatedDate(DateTime createdDate) { _createdDate = createdDate; }

        public string applicationName { get { return getApplicationName(); } set { setApplicationName(value); } }
        public string getApplicationName() { return _applicationName; }
        public void setApplicationName(string applicationName) { _applicationName = applicationName; }

        public string logType { get { return getLogType(); } set { setLogType(value); } }
        public string getLogType() { return _logType; }
        public void setLogType(string logType) { _logType = logType; }

        public string description { get { return getDescription(); } set { setDescription(value); } }
        public string getDescription() { return _description; }
        public void setDescription(string description) { _description = description; }

        public string userHostname { get { return getUserHostname(); } set { setUserHostname(value); } }
        public string getUserHostname() { return _userHostname; }
        public void setUserHostname(string userHostname) { _userHostname = userHostname; }

        public string userIp { get { return getUserIp(); } set { setUserIp(value); } }
        public string getUserIp() { return _userIp; }
        public void setUserIp(string userIp) { _userIp = userIp; }

        public string userAgent { get { return getUserAgent(); } set { setUserAgent(value); } }
        public string getUserAgent() { return _userAgent; }
        public void setUserAgent(string userAgent) { _userAgent = userAgent; }

        public string title { get { return getTitle(); } set { setTitle(value); } }
        public string getTitle() { return _title; }
        public void setTitle(string title) { _title = title; }
    }
}
