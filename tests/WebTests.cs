/*
 * Tests cookie, page-script and text-tag helpers against a request built by WebContext.open. Each
 * open replaces HttpContext.Current, so later helper calls read the new URL, query string and
 * cookies and write to the new StringWriter. The text-tag tests store items in a SiteDatabase and
 * read them back through SiteService over its connection string.
 */
using System;
using System.IO;
using System.Web;
using Shareable.service;
using Xunit;

namespace Shareable.Tests
{
    public class WebTests
    {
        [Fact]
        public void CookiesAreReadSetAndRemoved()
        {
            WebContext.open("http://localhost/page.aspx", "", new HttpCookie("count", "42"), new HttpCookie("name", "ann"));
            Assert.Equal("ann", CookieService.getCookieValue("name"));
            Assert.Equal("", CookieService.getCookieValue("missing"));
            // The value "42" parses to 42. The value "ann" is not a number, so the expected result
            // is 0.
            Assert.Equal(42, CookieService.getCookieValueAsInteger("count"));
            Assert.Equal(0, CookieService.getCookieValueAsInteger("name"));

            CookieService.setCookie("session", "a");
            // Setting the same name twice is expected to leave one response cookie holding the
            // last value, "b".
            CookieService.setCookie("session", "b");
            CookieService.setCookie("theme", "dark", 7);
            CookieService.removeCookie("name");
            HttpCookieCollection cookies = HttpContext.Current.Response.Cookies;
            Assert.Equal("b", cookies["session"].Value);
            // With no day count given, Expires is expected to stay at DateTime.MinValue, which
            // makes it a session cookie.
            Assert.Equal(DateTime.MinValue, cookies["session"].Expires);
            // Only the dates are compared, because DateTime.Now moves on between setting the
            // cookie and checking it.
            Assert.Equal(DateTime.Now.AddDays(7).Date, cookies["theme"].Expires.Date);
            Assert.Equal("", cookies["name"].Value);
            // Removal is expected to write an empty value with an expiry in the past.
            Assert.True(cookies["name"].Expires < DateTime.Now);
        }

        [Fact]
        public void PageScriptsAreWritten()
        {
            StringWriter output = WebContext.open("http://localhost/page.aspx", "");
            UI.closeAndReloadPage();
            Assert.Contains("window.opener.location.reload();", output.ToString());

            // A fresh context means the output holds only this second script.
            output = WebContext.open("http://localhost/page.aspx", "");
            UI.closeMsgBoxAndReload();
            Assert.StartsWith("<script> alert(\"message\");window.opener.location.replace(window.opener.location);window.close();</script>", output.ToString());
        }

        [Fact]
        public void QueryStringTagsAreFilledIn()
        {
            SiteDatabase db = new SiteDatabase();
            db.addItem(7, "title", "Seven");
            SiteService service = new SiteService(db.connectionString, "sqlite");
            WebContext.open("http://localhost/page.aspx", "site=7&name=Ann");

            // ?site reads "7" from the query string and item 7's title, "Seven". The span reads
            // the query value name, "Ann". ?other is absent from the query, so that tag is
            // expected to become a single space.
            Assert.Equal("Seven, Ann, [ ]", service.getTextByUnformattedText(
                "{getText:?site:title}, <span class=\"getText\">name</span>, [{getText:?other:title}]", false, 5));
        }

        [Fact]
        public void KeysAreHiddenOnThePagesThatSite22Lists()
        {
            SiteDatabase db = new SiteDatabase();
            db.addItem(5, "banner_hideOnPages", "Banner");
            // Site 22 holds the page list: a comment line, then entries separated by semicolons.
            db.addItem(22, "hideOnPages", "// pages without the banner\nlogin.aspx;admin/;\n");
            SiteService service = new SiteService(db.connectionString, "sqlite");

            WebContext.open("http://localhost/Admin/Users.aspx", "");
            // /Admin/Users.aspx is expected to match the entry "admin/" despite the different
            // case, so the key is hidden. home.aspx is not listed, so the key shows.
            Assert.Equal("[ ]", service.getTextByUnformattedText("[{getText:5:banner_hideOnPages}]", false, 5));
            WebContext.open("http://localhost/home.aspx", "");
            Assert.Equal("[Banner]", service.getTextByUnformattedText("[{getText:5:banner_hideOnPages}]", false, 5));
        }
    }
}
