/*
 * Writes small script pages into the current response and then ends it, so that a popup window
 * closes itself and reloads the page that opened it.
 */
using System.Web;

namespace Shareable
{
    /// <summary>
    /// user interface
    /// </summary>
    public static class UI
    {

        public static void closeAndReloadPage()
        {
            HttpContext.Current.Response.Write(@"<html><head><script language=""JavaScript"">
       //window.close();
    if (!window.opener.closed)
    {window.opener.location.reload();}
       window.close();
    //window.opener.document.location.href = ""default.aspx""
       // window.opener.location.reload();
    </script></head>
<body onload=""opener.location.replace(opener.location);window.close();"">
</html></div>");
// Response.End aborts the rest of the request, so nothing after this call runs or reaches the
// browser.
HttpContext.Current.Response.End();           

        }

        public static void closeMsgBoxAndReload()
        {
            // The alert is shown first, then opener.location.replace reloads the opener without
            // adding a history entry.
            string script = @"<script> alert(""message"");" + @"window.opener.location.replace(window.opener.location);" + "window.close();</script>";
            HttpContext.Current.Response.Write(script);
            HttpContext.Current.Response.End();

        }


    }
}
