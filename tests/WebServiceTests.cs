/*
 * Tests the web-service settings helpers against a stub settings service on a free loopback port,
 * which serves a temporary JSON file the test can rewrite between calls. The URL passed to
 * WebService.setDefaultASMXUrl is static state shared by every call, so each test sets it first.
 * The tests also cover how the default service URL is built from the current request, and what
 * calls return when nothing is listening.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Shareable.domain;
using Stubs;
using Xunit;

namespace Shareable.Tests
{
    public class WebServiceTests
    {
        /// <summary>
        /// Binding to port 0 lets the operating system pick an unused loopback port. Stopping the
        /// listener frees that port for the stub service, or leaves it with nothing listening on
        /// it.
        /// </summary>
        private static string freeUrl()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return "http://127.0.0.1:" + port + "/";
        }

        [Fact]
        public void SettingsComeFromTheSettingsService()
        {
            string dataFile = Path.GetTempFileName();
            File.WriteAllText(dataFile, "[{\"code\":\"title\",\"value\":\"My {shop}\"},{\"code\":\"color\",\"value\":\"red\"}]");
            string url = freeUrl();
            HttpListener service = SettingsService.start(new Uri(url).Port, dataFile);
            try
            {
                WebService.setDefaultASMXUrl(url);
                Assert.Equal("My {shop}", WebService.processWebAppSetting("title").getValue());
                Assert.Null(WebService.processWebAppSetting("missing"));

                Assert.Equal("red", WebService.getApplicationValueByCode("color"));
                // The file changes mid-test. The next lines expect getApplicationSettingByCode to
                // still answer "red", while getApplicationValueByCode sees the new "blue" and "9".
                File.WriteAllText(dataFile, "[{\"code\":\"color\",\"value\":\"blue\"},{\"code\":\"size\",\"value\":\"9\"}]");
                Assert.Equal("red", WebService.getApplicationSettingByCode("color").getValue());
                Assert.Equal("9", WebService.getApplicationValueByCode("size"));
                Assert.Equal("blue", WebService.getApplicationValueByCode("color"));
                // An unknown code is expected to give an empty string, whereas
                // processWebAppSetting gives null for one.
                Assert.Equal("", WebService.getApplicationValueByCode("missing"));
            }
            finally
            {
                // The stub is stopped in finally, so its port is released even when an assertion
                // fails.
                service.Stop();
            }
        }

        [Fact]
        public void DefaultUrlIsTheServiceUnderTheApplicationRoot()
        {
            WebService.setDefaultASMXUrl("");
            WebContext.open("http://localhost:8080/page.aspx", "");
            Assert.Equal("http://localhost:8080/api_p/_entry.asmx", WebService.getDefaultASMXSecureUrl());
        }

        [Fact]
        public void CallsWithoutAServiceGiveTheirDefaultOrThrow()
        {
            AppSetting fallback = new AppSetting();
            // Nothing listens on a fresh free port, so the call fails. The test expects the same
            // fallback instance back and a non-empty error message.
            Assert.Same(fallback, WebService.processSecure(fallback, out string errorMessage, freeUrl(), 5, "", "", "title"));
            Assert.False(string.IsNullOrEmpty(errorMessage));
            // Assert.Throws matches the exact type, so the call must throw Exception itself, not a
            // subclass.
            Assert.Throws<Exception>(() => WebService.getResponseSecure("", 5, "", "", "title"));
        }
    }
}
