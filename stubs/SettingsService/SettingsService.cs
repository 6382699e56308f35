// A stand-in for the settings web service that Shareable.WebService calls, for tries and tests on this machine.
// Start: mono SettingsService.exe <port> <settings.json>
// It listens on 127.0.0.1 at the port, reads the posted form field "json" (a WSRequest) and answers with a
// WSResponse in the form WebService.getResponse reads: one opening character, the response's JSON and one
// closing character. The service and method names arrive empty, so it answers from the arguments: the setting
// whose code is the last argument, or all of them where that is empty. The settings are a JSON array of
// AppSetting in the data file, read at each request.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using Shareable;
using Shareable.domain;

namespace Stubs
{
    public static class SettingsService
    {
        public static void Main(string[] args)
        {
            start(int.Parse(args[0]), args[1]);
            Console.WriteLine("Settings service on http://127.0.0.1:" + args[0] + "/ serving " + args[1]);
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener start(int port, string dataFile)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Thread thread = new Thread(() =>
            {
                while (listener.IsListening)
                {
                    try
                    {
                        answer(listener.GetContext(), dataFile);
                    }
                    catch (HttpListenerException)
                    {
                    }
                }
            });
            thread.IsBackground = true;
            thread.Start();
            return listener;
        }

        private static void answer(HttpListenerContext context, string dataFile)
        {
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            WSRequest request = Methods.getObjectByJSONString<WSRequest>(HttpUtility.ParseQueryString(body)["json"]);
            AppSetting[] settings = Methods.getObjectByJSONString<AppSetting[]>(File.ReadAllText(dataFile));
            string code = Convert.ToString(request.getArgs().Last());

            object result = settings;
            if (code != "")
            {
                result = settings.FirstOrDefault(setting => setting.getCode() == code);
            }
            WSResponse response = new WSResponse();
            if (result == null)
            {
                response.setStatusCode(WSStatusCode.ERROR);
                response.setErrorMessage("No setting with code " + code);
            }
            else
            {
                response.setResultString(Methods.serializeObject(result));
            }

            byte[] reply = Encoding.UTF8.GetBytes("[" + Methods.serializeObject(response) + "]");
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(reply, 0, reply.Length);
            context.Response.Close();
        }
    }
}
