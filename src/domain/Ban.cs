/*
 * Serializable ban record pairing an IP address and a username with a message and an expiry
 * timestamp, exposed through lowercase properties that forward to get/set methods over private
 * fields.
 */
namespace Shareable.domain
{
    using System;

	[Serializable]
	public class Ban
    {
        private int _id;
        private string _ipAddress;
        private string _username;
        private string _message;
        /// <summary>
        /// Defaults to DateTime.MinValue until set; nothing in this class compares it with the
        /// current time.
        /// </summary>
        private DateTime _expiredDate;

        public int id { get { return getId(); } set { setId(value); } }
        public int getId() { return _id; }
        public void setId(int id) { _id = id; }

	    public string ipAddress { get { return getIpAddress(); } set { setIpAddress(value); } }
        public string getIpAddress() { return _ipAddress; }
        public void setIpAddress(string ipAddress) { _ipAddress = ipAddress; }

	    public string username { get { return getUsername(); } set { setUsername(value); } }
        public string getUsername() { return _username; }
        public void setUsername(string username) { _username = username; }

	    public string message { get { return getMessage(); } set { setMessage(value); } }
        public string getMessage() { return _message; }
        public void setMessage(string message) { _message = message; }

	    public DateTime expiredDate { get { return getExpiredDate(); } set { setExpiredDate(value); } }
        public DateTime getExpiredDate() { return _expiredDate; }
        public void setExpiredDate(DateTime expiredDate) { _expiredDate = expiredDate; }

 	} 
}
