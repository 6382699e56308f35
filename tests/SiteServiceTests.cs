/*
 * xUnit builds a new instance for each test, so every test gets its own SiteDatabase file and a
 * SiteService over it. The tests cover reading and deleting items and sites, copy reporting,
 * per-site text caching and the resolving of template tags in texts.
 */
using System.Linq;
using Shareable.service;
using Xunit;

namespace Shareable.Tests
{
    public class SiteServiceTests
    {
        private readonly SiteDatabase db = new SiteDatabase();
        private readonly SiteService service;

        public SiteServiceTests()
        {
            service = new SiteService(db.connectionString, "sqlite");
        }

        [Fact]
        public void SiteItemsAreReadByIdSiteAndKeyAndDeleted()
        {
            int title = db.addItem(5, "title", "Welcome");
            int quoted = db.addItem(5, "it's", "Quoted");
            db.addItem(6, "title", "Other");

            Assert.Equal("Welcome", service.getSiteItem(title).getText());
            Assert.Null(service.getSiteItem(999));
            // Site 5's items come back in insert order, and site 6's item is left out.
            Assert.Equal(new[] { "title", "it's" }, service.getSiteItemsBySiteId(5).Select(item => item.getKey()));
            // The key with an apostrophe is matched exactly.
            Assert.Equal(quoted, service.getSiteItemBySiteIdAndKey(5, "it's").getId());
            Assert.Null(service.getSiteItemBySiteIdAndKey(6, "it's"));

            service.deleteSiteItem(title);
            service.deleteSiteItemBySiteIdAndKey(5, "it's");
            Assert.Empty(service.getSiteItemsBySiteId(5));
            Assert.Single(service.getSiteItemsBySiteId(6));
        }

        [Fact]
        public void CopyingSiteItemsReportsItemsThatCouldNotBeAdded()
        {
            // adding an item ends in hidden SQL, so each copy fails and the copy says so
            db.addItem(5, "title", "Welcome");
            Assert.True(service.copySiteItems(5, 6, false));
        }

        [Fact]
        public void TextsAreCachedPerSiteUntilTheSiteIsReloaded()
        {
            int title = db.addItem(5, "title", "Welcome");
            // The first read of site 5 loads its texts, and a missing key gives "".
            Assert.Equal("Welcome", service.getTextBySiteIdAndKey(5, "title"));
            Assert.Equal("", service.getTextBySiteIdAndKey(5, "missing"));

            db.execute("UPDATE tblsiteitem SET text = @p0 WHERE id = @p1", "Hello", title);
            db.addItem(6, "title", "Six");
            // The text changed in the database is not seen yet, while site 6, read for the first
            // time only after its insert, sees "Six".
            Assert.Equal("Welcome", service.getTextBySiteIdAndKey(5, "title"));
            Assert.Equal("Six", service.getTextBySiteIdAndKey(6, "title"));

            // Reloading reads site 5 again, so "Hello" appears.
            service.reloadSiteId(5);
            Assert.Equal("Hello", service.getTextBySiteIdAndKey(5, "title"));
        }

        [Fact]
        public void SitesAreReadAndDeleted()
        {
            int a = db.addSite("a"), b = db.addSite("b"), c = db.addSite("c"), d = db.addSite("d");
            Assert.Equal("b", service.getSite(b).getName());
            Assert.Equal(new[] { "a", "c" }, service.getSites(new[] { a, c }).Select(site => site.getName()));

            service.deleteSite(a);
            Assert.Null(service.getSite(a));
            service.deleteSites(new[] { b, c });
            Assert.Equal(new[] { "d" }, service.getSites(new[] { a, b, c, d }).Select(site => site.getName()));

            service.deleteAllSites();
            Assert.Null(service.getSite(d));
        }

        [Fact]
        public void TemplateTagsAreResolvedFromSiteItems()
        {
            db.addItem(5, "title", "Welcome");
            db.addItem(5, "greeting", "Hello {getText:5:title}");
            db.addItem(5, "x", "x{getText:5:y}");
            db.addItem(5, "y", "y{getText:5:x}");

            // #charset# becomes utf-8 and {currentSiteId} becomes 5, then title gives Welcome;
            // greeting's own tag is resolved too, giving "Hello Welcome".
            Assert.Equal("<meta charset=\"utf-8\"> site 5: Welcome, Hello Welcome",
                service.getTextByUnformattedText("<meta charset=\"#charset#\"> site {currentSiteId}: {getText:{currentSiteId}:title}, {getText:5:greeting}", false, 5));
            // A missing key, an unknown site 9 and a tag without a site id each become one space.
            Assert.Equal("[ ][ ][ ]", service.getTextByUnformattedText("[{getText:5:missing}][{getText:9:title}][{getText:title}]", false, 5));
            // With no site id given, the current site is 22.
            Assert.Equal("22", service.getTextByUnformattedText("{currentSiteId}"));
            // x gives "x" plus y, y gives "y" plus x again, and that repeat becomes a space
            // instead of looping: "xy ".
            Assert.Equal("xy ", service.getTextByUnformattedText("{getText:5:x}", false, 5));
        }

        [Fact]
        public void FilePathTagIsTheDefaultImageUrlForAnAdminOnly()
        {
            db.addItem(5, "logo", "<img src=\"{filePath}\">");
            db.addItem(22, "imageDefaultUrl", "/images/{siteId}/{siteKey}.png");

            // For an admin, {filePath} becomes site 22's imageDefaultUrl with {siteId}=5 and
            // {siteKey}=logo; for anyone else it becomes a space.
            Assert.Equal("<img src=\"/images/5/logo.png\">", service.getTextByUnformattedText("{getText:5:logo}", true, 5));
            Assert.Equal("<img src=\" \">", service.getTextByUnformattedText("{getText:5:logo}", false, 5));
        }
    }
}
