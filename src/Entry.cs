using System;
using Shareable.domain;
using Shareable.Internal;
using Shareable.service;

namespace Shareable
{
    /// <summary>
    /// The way in for FormAppSetting: hands on to the AppService that the program registered
    /// </summary>
    public class Entry
    {
        public static readonly Entry Instance = new Entry();

        private Entry()
        {
        }

        public void setAppService(AppService appService) => AppServiceHolder.setAppService(appService);

        public AppSetting getNewAppSetting() => AppServiceHolder.getAppService().getNewAppSetting();

        // Returns the saved setting, or null where saving failed.
        public AppSetting saveAppSetting(AppSetting appSetting, bool newEntry)
        {
            try
            {
                return AppServiceHolder.getAppService().saveAppSetting(appSetting, newEntry);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
