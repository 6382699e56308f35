/*
 * A site record with an id, a name and its creation and modification times, using the same
 * get/set-pair-plus-property pattern as the other domain classes. Tests create rows through
 * tblsite and read them back with SiteService.getSite.
 */
namespace Shareable.domain
{
    using System;

    [Serializable]
    public class Site
    {
        private int _id;
        private string _name;
        private DateTime _dateCreation;
        private DateTime _dateModification;

        public int id { get { return getId(); } set { setId(value); } }
        public int getId() { return _id; }
        public void setId(int id) { _id = id; }

        public string name { get { return getName(); } set { setName(value); } }
        public string getName() { return _name; }
        public void setName(string name) { _name = name; }

        public DateTime dateCreation { get { return getDateCreation(); } set { setDateCreation(value); } }
        public DateTime getDateCreation() { return _dateCreation; }
        public void setDateCreation(DateTime dateCreation) { _dateCreation = dateCreation; }

        public DateTime dateModification { get { return getDateModification(); } set { setDateModification(value); } }
        public DateTime getDateModification() { return _dateModification; }
        public void setDateModification(DateTime dateModification) { _dateModification = dateModification; }
    }
}
