using System;

namespace Shareable
{
    /// <summary>
    /// Tags and keys of the site text templates read by SiteService.getTextByUnformattedText
    /// </summary>
    public static class ShareableStrings
    {
        // "#charset#" becomes the page's charset
        public const String TAG_WELL_CHARSET = "#charset#";
        public const String TAG_WELL_CHARSET_VALUE = "utf-8";

        // "{currentSiteId}" becomes the id of the current site
        public const String TAG_MODIFIABLE_BY_SITE_ID = "{currentSiteId}";

        // every tag form below contains TAG_GET_TEXT
        public const String TAG_GET_TEXT = "getText";
        // "{getText:?name:key}": the site id is the query-string value of "name"
        public const String REGEX_GETTEXTBYSITEIDSITEID = @"(?<=\{getText:)\?(\w+)(?=:)";
        // "{getText:siteId:key}": the text of that site item
        public const String REGEX_ARRAYS = @"\{getText:([^{}]*)\}";
        // "<span class="getText">name</span>": the query-string value of "name"
        public const String REGEX_SPANS = @"<span class=""getText"">(\w+)</span>";
        public const String SITE_ID_SEPARATOR = ":";

        // keys containing "hideOnPages" are blanked on the pages listed in site 22's item "hideOnPages"
        public const String KEY_HIDE_ON_PAGES = "hideOnPages";
        public const String SEMI_COLON = ";";
        public const String NEWLINE = "\n";
        public const String COMMENT = "//";

        // "{filePath}" becomes site 22's item "imageDefaultUrl" for an admin
        public const String TAG_FILE_PATH = "{filePath}";
        public const String KEY_IMAGE_DEFAULT_URL = "imageDefaultUrl";
        public const String TAG_SITE_ID = "{siteId}";
        public const String TAG_SITE_KEY = "{siteKey}";

        public const String SPACE = " ";
    }
}
