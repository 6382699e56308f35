/*
 * One keyed text of a site. The text may hold template tags such as "{getText:5:title}", which
 * SiteService.getTextByUnformattedText resolves, and keys may contain quotes, as in "it's". Tests
 * store items under site ids that have no tblsite row, so siteId is only a number here. Fields use
 * the get/set-pair-plus-property pattern.
 */
namespace Shareable.domain
{
    using System;

    [Serializable]
    public class SiteItem
    {
        private int _id;
        private int _siteId;
        private string _key;
        private string _text;
        private DateTime _dateCreation;
        private DateTime _dateModification;

        public int id { get { return getId(); } set { setId(value); } }
        public int getId() { return _id; }
        public void setId(int id) { _id = id; }

        public int siteId { get { return getSiteId(); } set { setSiteId(value); } }
        public int getSiteId() { return _siteId; }
        public void setSiteId(int siteId) { _siteId = siteId; }

        public string key { get { return getKey(); } set { setKey(value); } }
        public string getKey() { return _key; }
        public void setKey(string key) { _key = key; }

        public string text { get { return getText(); } set { setText(value); } }
        public string getText() { return _text; }
        public void setText(string text) { _text = text; }

        public DateTime dateCreation { get { return getDateCreation(); } set { setDateCreation(value); } }
        public DateTime getDateCreation() { return _dateCreation; }
        public void setDateCreation(DateTime dateCreation) { _dateCreation = dateCreation; }

        public DateTime dateModification { get { return getDateModification(); } set { setDateModification(value); } }
        public DateTime getDateModification() { return _dateModification; }
        public void setDateModification(DateTime dateModification) { _dateModification = dateModification; }
    }
}
