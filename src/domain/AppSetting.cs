/*
 * Serializable settings record in which each lowercase public property forwards to a matching
 * get/set method pair that reads or writes a private backing field. The property form and the
 * method form therefore always see the same stored value.
 */
namespace Shareable.domain
{
    using System;

	[Serializable]
	public class AppSetting
	{
		/// <summary>
		/// Identity and content of the setting: an id, an application name, a code, a string value
		/// and a type string; setters store whatever they are given, including null, with no
		/// checking.
		/// </summary>
		private int _id;
	    private string _applicationName;
		private string _code;
		private string _value;
		private string _type;

	    /// <summary>
	    /// A second group holds a control name, a property name and a page; like the string fields
	    /// above, they stay null until set.
	    /// </summary>
	    private string _controlName;
	    private string _propertyName;
	    private string _page;

        public int id { get { return getId(); } set { setId(value); } }
        public int getId() { return _id; }
        public void setId(int id) { _id = id; }

	    public string applicationName { get { return getApplicationName(); } set { setApplicationName(value); } }
        public string getApplicationName() { return _applicationName; }
        public void setApplicationName(string applicationName) { _applicationName = applicationName; }

	    public string code { get { return getCode(); } set { setCode(value); } }
        public string getCode() { return _code; }
        public void setCode(string code) { _code = code; }

        public string value { get { return getValue(); } set { setValue(value); } }
        public string getValue() { return _value; }
        public void setValue(string value) { _value = value; }

	    /// <summary>
	    /// getType is lowercase, so C# treats it as a separate method from object.GetType, and no
	    /// hiding or override is involved.
	    /// </summary>
	    public string type { get { return getType(); } set { setType(value); } }
        public string getType() { return _type; }
        public void setType(string type) { _type = type; }

	    public string controlName { get { return getControlName(); } set { setControlName(value); } }
        public string getControlName() { return _controlName; }
        public void setControlName(string controlName) { _controlName = controlName; }

	    public string propertyName { get { return getPropertyName(); } set { setPropertyName(value); } }
        public string getPropertyName() { return _propertyName; }
        public void setPropertyName(string propertyName) { _propertyName = propertyName; }

	    public string page { get { return getPage(); } set { setPage(value); } }
        public string getPage() { return _page; }
        public void setPage(string page) { _page = page; }
	}
}
