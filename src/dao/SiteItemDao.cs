/*
 * Stores and loads SiteItem records, each a key and a text tied to a site through siteId, using
 * the inherited AbstractDao query and execute helpers. Lookups are built as SQL strings and read
 * through getSiteItemsFromSqlString, which converts each row with getSiteItemFromRow. Inserts and
 * updates pass a column dictionary built by getDictionaryFromSiteItem. Items can be found or
 * removed by id, by a list of ids, or by the pair of site id and key, and they can also be fetched
 * by a list of site ids. The constructor's connection setup has to come before any other call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shareable;
using Shareable.dao;
using Shareable.domain;

namespace Shareable.dao
{
    class SiteItemDao : AbstractDao
    {
        /// <summary>
        /// Each name is both the dictionary key for writes and the row indexer for reads, so the
        /// two directions stay in step.
        /// </summary>
        const string COL_ID = "id";
        const string COL_SITE_ID = "siteId";
        const string COL_KEY = "key";
        const string COL_TEXT = "text";
        const string COL_DATE_CREATION = "dateCreation";
        const string COL_DATE_MODIFICATION = "dateModification";

        const string TABLE = "tblsiteitem";
        const string JOIN_TABLE = "tblsite";

        public SiteItemDao(string connectionString, string connectionType) {
            this.initConnection(connectionString, connectionType);
        }

        /// <summary>
        /// Writes all six columns, id and siteId included, into the dictionary given to the
        /// inherited insert and update helpers.
        /// </summary>
        private Dictionary<string, object> getDictionaryFromSiteItem(SiteItem siteItem) {
            var parameters = new Dictionary<string, object>();
            parameters.Add(COL_ID, siteItem.getId());
            parameters.Add(COL_SITE_ID, siteItem.getSiteId());
            parameters.Add(COL_KEY, siteItem.getKey());
            parameters.Add(COL_TEXT, siteItem.getText());
            parameters.Add(COL_DATE_CREATION, siteItem.getDateCreation());
            parameters.Add(COL_DATE_MODIFICATION, siteItem.getDateModification());

            return parameters;
        }

        /// <summary>
        /// A database null in id, siteId or either date makes the conversion throw, while a null
        /// key or text becomes an empty string.
        /// </summary>
        private SiteItem getSiteItemFromRow(System.Data.DataRow row) {
            var siteItem = new SiteItem();
            siteItem.setId(Convert.ToInt32(row[COL_ID]));
            siteItem.setSiteId(Convert.ToInt32(row[COL_SITE_ID]));
            siteItem.setKey(Convert.ToString(row[COL_KEY]));
            siteItem.setText(Convert.ToString(row[COL_TEXT]));
            siteItem.setDateCreation(Convert.ToDateTime(row[COL_DATE_CREATION]));
            siteItem.setDateModification(Convert.ToDateTime(row[COL_DATE_MODIFICATION]));

            return siteItem;
        }

        public SiteItem[] getSiteItems() {
            var sqlString = @"";
            return getSiteItemsFromSqlString(sqlString);
        }

        /// <summary>
        /// Preserves the query's row order and returns an empty array when nothing matches.
        /// </summary>
        private SiteItem[] getSiteItemsFromSqlString(string sqlString) {
            var rows = this.getRowsBySqlString(sqlString);
            var siteItems = new List<SiteItem>();
            foreach (var row in rows) {
                siteItems.Add(this.getSiteItemFromRow(row));
            }

            return siteItems.ToArray();
        }

        public void removeSiteItemBySiteIdAndKey(int siteId, string key) {
            // The key is wrapped in single quotes with each embedded quote doubled, so a key of
            // it's becomes 'it''s'. A null key is compared as an empty string.
            var sqlString = "DELETE FROM " + SiteItemDao.TABLE +
                @" WHERE " + SiteItemDao.COL_SITE_ID + @" = " + siteId + @" AND " + SiteItemDao.COL_KEY + @" = '" + (key ?? "").Replace("'", "''") + @"'";
            this.executeSQL(sqlString);
        }
        public SiteItem getSiteItemBySiteIdAndKey(int siteId, string key) {
            var sqlString = "SELECT SiteItem.* FROM " + SiteItemDao.TABLE + @" AS SiteItem " +
                @" WHERE " + SiteItemDao.COL_SITE_ID + @" = " + siteId + @" AND " + SiteItemDao.COL_KEY + @" = '" + (key ?? "").Replace("'", "''") + @"'";
            var siteItems = this.getSiteItemsFromSqlString(sqlString);
            // Only an exact single match counts; if one site holds the same key twice, the lookup
            // returns null rather than either item.
            var isExists = (siteItems.Length == 1);
            SiteItem siteItem = null;
            if (isExists) {
                siteItem = siteItems[0];
            }

            return siteItem;
        }
        public SiteItem getSiteItemById(int siteItemId) {
            var sqlString = "SELECT SiteItem.* FROM " + SiteItemDao.TABLE + @" AS SiteItem " +
                @" WHERE " + SiteItemDao.COL_ID + @" = " + siteItemId;
            var siteItems = this.getSiteItemsFromSqlString(sqlString);
            // Returns null unless exactly one row carries the id.
            var isExists = (siteItems.Length == 1);
            SiteItem siteItem = null;
            if (isExists) {
                siteItem = siteItems[0];
            }

            return siteItem;
        }

        public SiteItem[] getSiteItemsByIds(int[] siteItemIds) {
            // The converted ids are comma-joined; for ids rendered as "4" and "9", the condition
            // reads id IN (4,9).
            var ids = string.Join(@",", Methods.convertToStringArray(siteItemIds));
            var sqlString = @"SELECT SiteItem.* FROM " + SiteItemDao.TABLE + @" AS SiteItem " +
                @" WHERE " + SiteItemDao.COL_ID + @" IN (" + ids + @")";
            var siteItems = this.getSiteItemsFromSqlString(sqlString);
            return siteItems;
        }

        public SiteItem[] getSiteItemsBySiteIds(int[] siteIds) {
            // Filters on siteId rather than on the item id, so one query gathers the items of
            // several sites; for site ids 1 and 2 the condition reads siteId IN (1,2).
            var ids = string.Join(@",", Methods.convertToStringArray(siteIds));
            var sqlString = @"SELECT SiteItem.* FROM " + SiteItemDao.TABLE + @" AS SiteItem " +
                @" WHERE " + SiteItemDao.COL_SITE_ID + @" IN (" + ids + @")";
            var siteItems = this.getSiteItemsFromSqlString(sqlString);
            return siteItems;
        }

        public void removeSiteItemById(int siteItemId) {
            var sqlString = "DELETE FROM " + SiteItemDao.TABLE +
                @" WHERE " + SiteItemDao.COL_ID + @" = " + siteItemId;
            this.executeSQL(sqlString);
        }
        public void removeSiteItemByIds(int[] siteItemIds) {
            // Deletes every item whose own id appears in the comma-joined list, whichever site it
            // belongs to.
            var ids = string.Join(@",", Methods.convertToStringArray(siteItemIds));
            var sqlString = @"DELETE FROM " + SiteItemDao.TABLE +
                @" WHERE " + SiteItemDao.COL_ID + @" IN (" + ids + @")";
            this.executeSQL(sqlString);
        }

        /// <summary>
        /// Removes the items of every site at once, with no condition.
        /// </summary>
        public void cleanSiteItems() {
            var sqlString = "DELETE FROM " + SiteItemDao.TABLE;
            this.executeSQL(sqlString);
        }

        public void updateSiteItem(SiteItem siteItem) {
            // Builds a condition such as "id = 40" for item 40 and passes it to the update helper
            // with all six column values.
            var sqlString = @"" + SiteItemDao.COL_ID + @" = " + siteItem.getId();
            this.updateSqlRecordBySqlString(sqlString, this.getDictionaryFromSiteItem(siteItem));
        }
        public int insertSiteItem(SiteItem siteItem) {
            // Passes the item's full dictionary to the inherited addSQLRecord and returns whatever
            // int that helper gives back.
            return this.addSQLRecord("", this.getDictionaryFromSiteItem(siteItem));
        }
        public int[] insertSiteItems(SiteItem[] siteItems) {
            var recordItems = new List<Dictionary<string, object>>();
            var count = siteItems.Length;
            var ids = new int[0];
            // Builds one dictionary per item in input order, so the batch passed to addSQLRecords
            // lines up with the array.
            for (int i = 0; i < count; i ++) {
                var siteItem = siteItems[i];
                recordItems.Add(this.getDictionaryFromSiteItem(siteItem));
            }
            this.addSQLRecords("", recordItems.ToArray());
            return ids;
        }
    }
}
