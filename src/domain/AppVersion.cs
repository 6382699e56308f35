/*
 * Serializable record describing one version of an application, exposed through lowercase
 * properties that forward to get/set method pairs over private fields. Either access form reads
 * and writes the same storage, and no setter validates its input.
 */
namespace Shareable.domain
{
    using System;

	[Serializable]
	public class AppVersion
	{
		private int _id;
	    private string _applicationName;
	    /// <summary>
	    /// dbVersionId is a single-precision float rather than an integer or string, so a value
	    /// such as 1.1 is stored only approximately and exact equality on it can fail.
	    /// </summary>
	    private float _dbVersionId;
	    /// <summary>
	    /// md5 is kept as an opaque string; nothing here computes or verifies it.
	    /// </summary>
	    private string _md5;
	    private string _name;
	    /// <summary>
	    /// hidden defaults to false until set.
	    /// </summary>
	    private bool _hidden;
	    /// <summary>
	    /// Both paths are plain strings with no checks on format or existence.
	    /// </summary>
	    private string _pathDev;
	    private string _pathRelease;
        
        public int id { get { return getId(); } set { setId(value); } }
        public int getId() { return _id; }
        public void setId(int id) { _id = id; }

	    public string applicationName { get { return getApplicationName(); } set { setApplicationName(value); } }
        public string getApplicationName() { return _applicationName; }
        public void setApplicationName(string applicationName) { _applicationName = applicationName; }

	    public float dbVersionId { get { return getDbVersionId(); } set { setDbVersionId(value); } }
        public float getDbVersionId() { return _dbVersionId; }
        public void setDbVersionId(float dbVersionId) { _dbVersionId = dbVersionId; }

	    public string md5 { get { return getMd5(); } set { setMd5(value); } }
        public string getMd5() { return _md5; }
        public void setMd5(string md5) { _md5 = md5; }

	    public string name { get { return getName(); } set { setName(value); } }
        public string getName() { return _name; }
        public void setName(string name) { _name = name; }

	    public bool hidden { get { return getHidden(); } set { setHidden(value); } }
        public bool getHidden() { return _hidden; }
        public void setHidden(bool hidden) { _hidden = hidden; }

	    public string pathDev { get { return getPathDev(); } set { setPathDev(value); } }
        public string getPathDev() { return _pathDev; }
        public void setPathDev(string pathDev) { _pathDev = pathDev; }

	    public string pathRelease { get { return getPathRelease(); } set { setPathRelease(value); } }
        public string getPathRelease() { return _pathRelease; }
        public void setPathRelease(string pathRelease) { _pathRelease = pathRelease; }
        
	}
}
