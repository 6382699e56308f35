/*
 * Maps rows of the site table to Site objects and back, building SQL text and handing it to the
 * inherited AbstractDao helpers for connection, querying and execution. Reads go through
 * getSitesFromSqlString, which turns each returned row into a Site with getSiteFromRow. Writes
 * turn a Site into a column-to-value dictionary with getDictionaryFromSite. The constructor must
 * run first, because it sets up the inherited connection that every later call relies on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shareable;
using Shareable.dao;
using Shareable.domain;

namespace Shareable.dao {
    class SiteDao : AbstractDao {
        /// <summary>
        /// These column names serve as dictionary keys when writing and as row indexers when
        /// reading, so renaming one changes both directions at once.
        /// </summary>
        const string COL_ID = "id";
        const string COL_NAME = "name";

        const string COL_DATE_CREATION = "dateCreation";
        const string COL_DATE_MODIFICATION = "dateModification";

        const string TABLE = "tblsite";

        /// <summary>
        /// Sets up the inherited connection from the two strings; every query and write method
        /// depends on this having happened.
        /// </summary>
        public SiteDao(string connectionString, string connectionType) {
            this.initConnection(connectionString, connectionType);
        }

        /// <summary>
        /// All four columns, id included, go into the dictionary that the inherited insert and
        /// update helpers receive.
        /// </summary>
        private Dictionary<string, object> getDictionaryFromSite(Site site) {
            var parameters = new Dictionary<string, object>();
            parameters.Add(COL_ID, site.getId());
            parameters.Add(COL_NAME, site.getName());
            parameters.Add(COL_DATE_CREATION, site.getDateCreation());
            parameters.Add(COL_DATE_MODIFICATION, site.getDateModification());

            return parameters;
        }

        /// <summary>
        /// Convert.ToInt32 and Convert.ToDateTime throw on a database null, while Convert.ToString
        /// turns a null name into an empty string.
        /// </summary>
        private Site getSiteFromRow(System.Data.DataRow row) {
            var site = new Site();
            site.setId(Convert.ToInt32(row[COL_ID]));
            site.setName(Convert.ToString(row[COL_NAME]));
            site.setDateCreation(Convert.ToDateTime(row[COL_DATE_CREATION]));
            site.setDateModification(Convert.ToDateTime(row[COL_DATE_MODIFICATION]));

            return site;
        }

        public Site[] getSites() {
            var sqlString = @"";
            return this.getSitesFromSqlString(sqlString);
        }

        /// <summary>
        /// Keeps the row order the query returns; an empty result gives an empty array rather than
        /// null.
        /// </summary>
        private Site[] getSitesFromSqlString(string sqlString) {
            var rows = this.getRowsBySqlString(sqlString);
            var sites = new List<Site>();
            foreach (var row in rows) {
                sites.Add(this.getSiteFromRow(row));
            }

            return sites.ToArray();
        }

        public Site getSiteById(int siteId) {
            var sqlString = @"SELECT Site.* FROM " + SiteDao.TABLE + @" AS Site "
                + @" WHERE " + SiteDao.COL_ID + @" = " + siteId;
            var sites = this.getSitesFromSqlString(sqlString);
            // Zero rows and more than one row both give null, so callers must check for null.
            var isExists = (sites.Length == 1);
            Site site = null;
            if (isExists) {
                site = sites[0];
            }

            return site;
        }

        public Site[] getSitesByIds(int[] siteIds) {
            // The converted ids are comma-joined into an IN list; if they come out as "3" and "7",
            // the condition reads id IN (3,7).
            var ids = string.Join(@",", Methods.convertToStringArray(siteIds));
            var sqlString = @"SELECT Site.* FROM " + SiteDao.TABLE + @" AS Site "
                + @" WHERE Site." + SiteDao.COL_ID + @" IN (" + ids + @")";
            var sites = this.getSitesFromSqlString(sqlString);
            return sites;
        }
        
        public void removeSiteById(int siteId) {
            var sqlString = "DELETE FROM " + SiteDao.TABLE + @" WHERE " + SiteDao.COL_ID + @" = " + siteId;
            this.executeSQL(sqlString);
        }
        public void removeSiteByIds(int[] siteIds) {
            // Uses the same comma-joined IN list as the lookup by ids, so one statement deletes
            // every listed site.
            var ids = string.Join(@",", Methods.convertToStringArray(siteIds));
            var sqlString = @"DELETE FROM " + SiteDao.TABLE +
                @" WHERE " + SiteDao.COL_ID + @" IN (" + ids + @")";
            this.executeSQL(sqlString);
        }

        /// <summary>
        /// Deletes every row of the site table, with no condition.
        /// </summary>
        public void cleanSites() {
            var sqlString = "DELETE FROM " + SiteDao.TABLE;
            this.executeSQL(sqlString);
        }

        public void updateSite(Site site) {
            // Builds an id condition such as "id = 12" for a site with id 12 and passes it to the
            // inherited update helper together with every column value, id included.
            var sqlString = @"" + SiteDao.COL_ID + @" = " + site.getId();
            this.updateSqlRecordBySqlString(sqlString, this.getDictionaryFromSite(site));
        }
        public int insertSite(Site site) {
            return this.addSQLRecord("", this.getDictionaryFromSite(site));
        }
        /// <summary>
        /// Builds one dictionary per site in input order and hands them all to the inherited batch
        /// helper in a single call.
        /// </summary>
        public int[] insertSites(Site[] sites) {
            var recordItems = new List<Dictionary<string, object>>();
            var count = sites.Length;
            var ids = new int[0];
            for (int i = 0; i < count; i ++) {
                var site = sites[i];
                recordItems.Add(this.getDictionaryFromSite(site));
            }
            this.addSQLRecords("", recordItems.ToArray());
            return ids;
        }
    }
}
