/*
 * Reads cookies from the current HTTP request and writes them to the current response, so every
 * method needs HttpContext.Current to be set. getCookieValue looks the key up through
 * createCookieByKey. setCookie and removeCookie both build a fresh cookie on the response, and
 * removal works by giving it an expiry date in the past.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace Shareable
{
    public static class CookieService
    {

        public static string getCookieValue(string key)
        {
            string value = "";

            // createCookieByKey never returns null, so this check always passes, and a key missing
            // from the request yields the Value of a newly built cookie.
            HttpCookie myCookie = createCookieByKey(key);
            bool cookieExists = (myCookie != null);

            if (cookieExists)
            {
                value=myCookie.Value;
            }
            return value;
        }

        private static HttpCookie createCookieByKey(string key)
        {
            HttpCookie myCookie=null;
            bool cookieExists = false;
            cookieExists = (HttpContext.Current.Request.Cookies[key] != null);

            if (!cookieExists)
            {
                myCookie = new HttpCookie(key);
            }
            else
            {
                myCookie = HttpContext.Current.Request.Cookies[key];
            }
            return myCookie;
        }

        public static void setCookie(String key, String value)
        {
            setCookie(key, value, 0);
        }

        public static void setCookie(String key, String value, int expirationDays)
        {
            // Removing any cookie already on the response under this key stops a second call in
            // the same request from adding a duplicate.
            HttpContext.Current.Response.Cookies.Remove(key);
            HttpCookie myCookie = new HttpCookie(key);
            myCookie.Value = value;
            // Zero leaves Expires unset, which makes a session cookie; a negative count gives a
            // date in the past.
            if (expirationDays != 0)
            {
                myCookie.Expires = DateTime.Now.AddDays(expirationDays);
            }
            HttpContext.Current.Response.Cookies.Add(myCookie);
           
        }

        public static void removeCookie(string key)
        {
            // An expiry ten days back tells the browser to discard the cookie.
            setCookie(key, "", -10);
        }


        public static int getCookieValueAsInteger(string key) => Methods.convertToInteger(getCookieValue(key));
    }
}
