/*
 * Keeps one process-wide AppService in a static field: getAppService returns null until
 * setAppService has run, and each later set replaces it.
 */
using Shareable;
using Shareable.service;
using System.Web;

namespace Shareable.Internal
{
    static class AppServiceHolder
    {
        private static AppService currentAppService=null;
        public static void setAppService(AppService appService)
        {
            currentAppService = appService;
        }
        public static AppService getAppService() => currentAppService;
    }
}
