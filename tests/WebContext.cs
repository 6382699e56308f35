using System;
using System.IO;
using System.Web;

namespace Shareable.Tests
{
    // Makes the current HttpContext as ASP.NET's host does: a request with a URL, query string and cookies,
    // and a response writing to the returned StringWriter.
    static class WebContext
    {
        public static StringWriter open(string url, string query, params HttpCookie[] cookies)
        {
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            HttpRequest request = new HttpRequest("page.aspx", url + "?" + query, query);
            foreach (HttpCookie cookie in cookies)
            {
                request.Cookies.Add(cookie);
            }
            StringWriter output = new StringWriter();
            HttpContext.Current = new HttpContext(request, new HttpResponse(output));
            return output;
        }
    }
}
