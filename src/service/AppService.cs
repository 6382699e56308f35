/*
 * Works on app settings through one AppSettingDao built from the connection string and type. It
 * creates blank settings and saves them either as new rows or as updates; dao exceptions pass
 * straight through to the caller.
 */
using Shareable.daos;
using Shareable.domain;

namespace Shareable.service
{
    public class AppService
    {

        private AppSettingDao _appSettingDao;

        public AppService(string connectionString, string connectionType)
        {
            // create dao instance
            _appSettingDao = new AppSettingDao(connectionString, connectionType);
        }

        /// <summary>
        /// Every text field is "" rather than null; the id stays 0 until the setting is saved as
        /// new.
        /// </summary>
        public AppSetting getNewAppSetting()
        {
            AppSetting appSetting = new AppSetting();
            appSetting.setApplicationName("");
            appSetting.setCode("");
            appSetting.setValue("");
            appSetting.setType("");
            appSetting.setControlName("");
            appSetting.setPropertyName("");
            appSetting.setPage("");

            return appSetting;
        }

        public AppSetting saveAppSetting(AppSetting appSetting, bool saveAsNew)
        {
            if (saveAsNew)
            {
                // The id that the dao returns for the new row is written onto the same object, and
                // that object is what gets returned.
                appSetting.setId(_appSettingDao.addAppSetting(appSetting));
            }
            else
            {
                _appSettingDao.updateAppSetting(appSetting);
            }

            return appSetting;
        }
    }
}
