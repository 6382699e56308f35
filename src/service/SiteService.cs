/*
 * Reads and writes site records and per-site key/text items through two DAO objects built from the
 * same connection string and type. Item texts are cached in memory per site id, filled on the
 * first lookup or on an explicit reload; saving or deleting items or sites does not touch that
 * cache. getTextByUnformattedText expands placeholder tags in a text: it substitutes fixed tags,
 * then runs three regex passes whose match evaluators insert query-string values or cached site
 * texts, recursing into substituted text that still holds tags. The isAdmin and currentSiteId
 * fields are set on each expansion call and read by the array evaluator, so concurrent expansions
 * on one instance share them.
 */
using Shareable.domain;
using System;
using System.Collections.Generic;
using System.Web;
using System.Text.RegularExpressions;
using Shareable.dao;


namespace Shareable.service
{
    public class SiteService
    {

        private SiteItemDao _siteItemDao;
        private SiteDao _siteDao;
        /// <summary>
        /// Maps a site id to that site's key-to-text map. An id appears only after a reload found
        /// at least one item for it, so a site with no items is queried again on every lookup.
        /// </summary>
        private Dictionary<int, Dictionary<String, String>> memory;
        /// <summary>
        /// Holds array references currently being expanded. replacementForArrays skips any
        /// reference already in this set, so a text that refers to itself is not expanded again
        /// inside itself.
        /// </summary>
        private HashSet<String> resolving = new HashSet<String>();
        /// <summary>
        /// Both fields are set by every call to the three-argument getTextByUnformattedText and
        /// read by replacementForArrays.
        /// </summary>
        private bool isAdmin;
        private int currentSiteId;

        public SiteService(string connectionString, string connectionType)
        {
            // create dao instance
            _siteItemDao = new SiteItemDao(connectionString, connectionType);
            _siteDao = new SiteDao(connectionString, connectionType);
            // create memory
            memory = new Dictionary<int, Dictionary<String, String>>();
        }

        /// <summary>
        /// With saveAsNew, the id returned by the DAO is written back onto the item, so the
        /// returned object carries its new id; otherwise the item is updated and returned
        /// unchanged. Cached texts are not refreshed.
        /// </summary>
        public SiteItem saveSiteItem(SiteItem siteItem, bool saveAsNew) {

            if (saveAsNew)
            {
                siteItem.setId(_siteItemDao.insertSiteItem(siteItem));
            }
            else
            {
                _siteItemDao.updateSiteItem(siteItem);
            }

            return siteItem;
        }

        public SiteItem getSiteItem(int siteItemId)
        {
            return _siteItemDao.getSiteItemById(siteItemId);
        }

        public SiteItem[] getSiteItemsBySiteId(int siteId) {
            int[] siteIds = new int[] {siteId};
            return _siteItemDao.getSiteItemsBySiteIds(siteIds);
        }

        /// <summary>
        /// Returns true when any insert failed, so false means success. With overwriteData, target
        /// items that share a key with a source item are deleted first and other target items are
        /// kept. Without it, every source item is inserted as new whether or not the target already
        /// has that key.
        /// </summary>
        public bool copySiteItems(int oldSiteId, int newSiteId, bool overwriteData)
        {
            bool errorOccured = false;
            SiteItem[] oldSiteSiteItems = getSiteItemsBySiteId(oldSiteId);
        
            if (overwriteData) {

                foreach(SiteItem otherSiteItem in oldSiteSiteItems)
                {
                    // Delete errors are not caught, so a failure here ends the copy before any
                    // insert runs.
                    deleteSiteItemBySiteIdAndKey(newSiteId, otherSiteItem.getKey());
                }
            }

            foreach(SiteItem oldSiteItem in oldSiteSiteItems)
            {
                // Each insert is tried separately, so one failure does not stop the rest.
                try {
                    addSiteItem(newSiteId, oldSiteItem.getKey(), oldSiteItem.getText());
                } catch (Exception) {
                    errorOccured = true;
                }
            }
            
            return errorOccured;
        }

        /// <summary>
        /// Creation and modification dates come from two separate calls to Methods.datetimeNow and
        /// may differ by the time between them.
        /// </summary>
        public SiteItem addSiteItem(int siteId, String key, String value) {

            SiteItem si = new SiteItem();
            si.setSiteId(siteId);
            si.setKey(key);
            si.setText(value);
            si.setDateCreation(Methods.datetimeNow());
            si.setDateModification(Methods.datetimeNow());

            return saveSiteItem(si, true);
        }

        public void deleteSiteItem(int siteItemId) {
            _siteItemDao.removeSiteItemById(siteItemId);
        }

        public void deleteSiteItemBySiteIdAndKey(int siteId, String key)
        {
            _siteItemDao.removeSiteItemBySiteIdAndKey(siteId, key);
        }

        public SiteItem getSiteItemBySiteIdAndKey(int siteId, String key)
        {
            return _siteItemDao.getSiteItemBySiteIdAndKey(siteId, key);
        }

        /// <summary>
        /// Reads through the cache and loads the site on a miss; an absent key yields an empty
        /// string.
        /// </summary>
        public String getTextBySiteIdAndKey(int siteId, String key)
        {
            Dictionary<String, String> siteMap = getMapBySiteId(siteId, false);

            String result = "";
            if(siteMap != null && siteMap.ContainsKey(key)) 
            {
                result = siteMap[key];
            }

            return result;
        }

        /// <summary>
        /// Default expansion runs as non-admin, with site id 22 as the current site.
        /// </summary>
        public String getTextByUnformattedText(String text) {
            return getTextByUnformattedText(text, false, 22);
        }

        /// <summary>
        /// Order matters: the charset tag and the site-id tag are replaced first, then three regex
        /// passes run, each only while the get-text tag still appears, so each pass sees the output
        /// of the passes before it.
        /// </summary>
        public String getTextByUnformattedText(String text, bool isAdmin, int currentSiteId) {
            this.isAdmin = isAdmin;
            this.currentSiteId = currentSiteId;
            Regex getTextBySiteIdAndKeyRegex = new Regex(ShareableStrings.REGEX_GETTEXTBYSITEIDSITEID);
            Regex arrayRegex = new Regex(ShareableStrings.REGEX_ARRAYS);
            Regex spanRegex = new Regex(ShareableStrings.REGEX_SPANS);

            // get WELL_CHARSET
            text = text.Replace(ShareableStrings.TAG_WELL_CHARSET, ShareableStrings.TAG_WELL_CHARSET_VALUE);

            // When currentSiteId is 0, the site-id tag is left in the text unchanged.
            if(currentSiteId != 0)
            {
                text = text.Replace(ShareableStrings.TAG_MODIFIABLE_BY_SITE_ID, currentSiteId.ToString());
            }

            if(text.Contains(ShareableStrings.TAG_GET_TEXT)) 
            {
                // First pass: each match is replaced by a query-string value, with no recursion.
                text = getTextBySiteIdAndKeyRegex.Replace(text, new MatchEvaluator(replacementNoRecursion));
            }

            if(text.Contains(ShareableStrings.TAG_GET_TEXT)) 
            {
                // Second pass resolves site/key references from the cache and may call this method
                // again on the substituted text.
                text = arrayRegex.Replace(text, new MatchEvaluator(replacementForArrays));
            }

            if(text.Contains(ShareableStrings.TAG_GET_TEXT))
            {
                // Third pass again maps matches to query-string values.
                text = spanRegex.Replace(text, new MatchEvaluator(replacementNoRecursion));
            }

            return text;
        }

        /// <summary>
        /// Returns the new id from the DAO when inserting, or the site's existing id when updating.
        /// </summary>
        public int saveSite (Site site, bool saveAsNew)
        {
            int result = 0;

            if (saveAsNew) {
                result = insertSite (site);
            } else {
                result = site.getId ();
                updateSite (site);
            }

            return result;
        }
          
        private int insertSite(Site site)
        {
            return _siteDao.insertSite(site);
        }

        private int[] insertSites(Site[] sites) {
            return _siteDao.insertSites(sites);
        }

        private void updateSite(Site site) {
            _siteDao.updateSite(site);
        }

        public void deleteAllSites() {
            _siteDao.cleanSites();
        }

        public void deleteSite(int siteId) {
            _siteDao.removeSiteById(siteId);
        }

        public void deleteSites(int[] siteIds) {
            _siteDao.removeSiteByIds(siteIds);
        }

        public Site getSite(int siteId) {
            return _siteDao.getSiteById(siteId);
        }

        public Site[] getSites(int[] siteIds) {
            return _siteDao.getSitesByIds(siteIds);
        }

        public Site[] getAllSites() {
            return _siteDao.getSites();
        }

        /// <summary>
        /// Passes group 1 of the match to Methods.getQueryString. Any exception leaves the SPACE
        /// value as the replacement, so a failing lookup never aborts the regex replace.
        /// </summary>
        private String replacementNoRecursion(Match m) {
            String innerText = ShareableStrings.SPACE;
            try {
                String mValue = Convert.ToString (m.Groups [1]);
                innerText = Methods.getQueryString(mValue);
            } catch {
                // do nothing
            }
            return innerText;
        }
            
        /// <summary>
        /// Resolves a reference of the form site id, separator, key, using that site's cached map.
        /// The text found is then post-processed according to the key and its content.
        /// </summary>
        private String replacementForArrays(Match m) {

            String mValue = Convert.ToString(m.Groups [1]);
            String result = ShareableStrings.SPACE;

            // References without the separator, or already being resolved further up the
            // recursion, fall through with the SPACE value.
            if(mValue.Contains(ShareableStrings.SITE_ID_SEPARATOR) && !resolving.Contains(mValue)) 
            {
                String[] splitText = Methods.split(mValue, ShareableStrings.SITE_ID_SEPARATOR);                  

                try 
                {
                    // A non-numeric site id or a missing key part throws here. The exception is
                    // swallowed below, and result keeps whatever it held when the exception was
                    // thrown.
                    int siteId = Convert.ToInt32(splitText[0]);
                    Dictionary<String,String> siteMap = getMapBySiteId(siteId, false);
                    String siteKey = splitText[1];

                    if(siteMap.ContainsKey(siteKey))
                    {
                        result = siteMap[siteKey];

                        // For keys containing the hide-on-pages marker, the hide list is read from
                        // site 22 and split on semicolons and newlines. The text is blanked when
                        // the lowercased request URL contains any listed entry.
                        if(siteKey.Contains(ShareableStrings.KEY_HIDE_ON_PAGES)) 
                        {
                            String[] hiddenPages = getTextBySiteIdAndKey(22, ShareableStrings.KEY_HIDE_ON_PAGES).Split(new String[] { ShareableStrings.SEMI_COLON, ShareableStrings.NEWLINE }, StringSplitOptions.RemoveEmptyEntries);
                                                        
                            foreach(String hiddenPage in hiddenPages)
                            {   
                                if(hiddenPage.StartsWith(ShareableStrings.COMMENT)) 
                                {
                                    continue;
                                }

                                // Entries are compared as they are against the lowercased URL, so
                                // an entry with uppercase letters never matches. Without a current
                                // HTTP request this throws, and the unblanked text is kept.
                                if(HttpContext.Current.Request.Url.ToString().ToLower().Contains(hiddenPage))
                                {                        
                                    result = ShareableStrings.SPACE;
                                    break;
                                }
                            }


                        } 
                        else if(result.Contains(ShareableStrings.TAG_FILE_PATH))
                        {
                            // Admins get the file-path tag replaced by the default image URL from
                            // site 22, with the site-id and site-key tags filled in; everyone else
                            // gets SPACE in its place.
                            if(isAdmin) 
                            {
                                String imageDefaultUrl = getTextBySiteIdAndKey(22, ShareableStrings.KEY_IMAGE_DEFAULT_URL);
                                imageDefaultUrl = imageDefaultUrl.Replace(ShareableStrings.TAG_SITE_ID, Convert.ToString(siteId));
                                imageDefaultUrl = imageDefaultUrl.Replace (ShareableStrings.TAG_SITE_KEY, Convert.ToString (siteKey));
                                result = result.Replace(ShareableStrings.TAG_FILE_PATH, imageDefaultUrl);
                            } 
                            else 
                            {
                                result = result.Replace(ShareableStrings.TAG_FILE_PATH, ShareableStrings.SPACE);
                            }
                        }
                    } 
                } 
                catch (Exception) 
                {
                    // do nothing
                }
            } 

            // Runs on every result, including failed lookups.
            if(result.Contains(ShareableStrings.TAG_MODIFIABLE_BY_SITE_ID)) {
                result = result.Replace(ShareableStrings.TAG_MODIFIABLE_BY_SITE_ID, ShareableStrings.SPACE);
            }

            // Marks the reference as in progress before recursing, so a nested occurrence of it
            // yields SPACE instead of looping. Removing it afterwards lets the same reference
            // expand again elsewhere in the text.
            if(result.Contains(ShareableStrings.TAG_GET_TEXT)) {
                resolving.Add(mValue);
                result = getTextByUnformattedText(result, isAdmin, currentSiteId);
                resolving.Remove(mValue);
            }

            return result;
        }

        /// <summary>
        /// A site not yet cached forces a reload whatever the flag says. The cached map instance
        /// itself is returned, so changes made to it alter the cache; a site with no items gets a
        /// fresh empty map that is not stored.
        /// </summary>
        public Dictionary<String, String> getMapBySiteId(int siteId, bool reloadDatabase) {
            Dictionary<String, String> result = new Dictionary<String, String>();

            if(!memory.ContainsKey(siteId))
            {
                reloadDatabase = true;
            }

            if(reloadDatabase) {
                reloadSiteId(siteId);
            }

            if(memory.ContainsKey(siteId))
            {
                result = memory[siteId];
            } 

            return result;
        }

        public void reloadSiteId(int siteId) {
            reloadSiteIds(new int[] {siteId});
        }

        /// <summary>
        /// A null array does nothing. Otherwise the given ids are dropped from the cache, maps are
        /// rebuilt from one DAO query covering all of them, and those maps are added back; ids with
        /// no items stay absent.
        /// </summary>
        public void reloadSiteIds(int[] siteIds) {

            if(siteIds != null)
            {
                foreach(int id in siteIds)
                {
                    memory.Remove(id);
                }

                SiteItem[] siteItems = _siteItemDao.getSiteItemsBySiteIds(siteIds);
                Dictionary<int,Dictionary<String,String>> memory2 = new Dictionary<int, Dictionary<String,String>>();
                Dictionary<String, String> map = null;

                foreach(SiteItem siteItem in siteItems)
                {
                    int siteId = siteItem.getSiteId();

                    if(memory2.ContainsKey(siteId)) 
                    {
                        map = memory2[siteId];
                    } 
                    else 
                    {
                        map = new Dictionary<String, String>();
                    }

                    // Add throws on a key repeated within one site, which stops the reload while
                    // the removed ids stay uncached.
                    map.Add(siteItem.getKey(), siteItem.getText());
                    // Removing and re-adding stores the same map reference, so this only ensures
                    // the key is present.
                    memory2.Remove(siteId);
                    memory2.Add(siteId, map);
                }

                foreach(int tempSiteId in memory2.Keys)
                {
                    // The requested ids were removed from memory above, so adding their maps back
                    // does not collide.
                    memory.Add(tempSiteId, memory2[tempSiteId]);
                }
            }

        }
    }
}
