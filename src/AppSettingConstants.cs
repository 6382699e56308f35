namespace Shareable
{
    /// <summary>
    /// Path parts of the settings web service under the web application's root
    /// </summary>
    public static class AppSettingConstants
    {
        public const string WEBSERVICE_api_p = "api_p";
        public const string WEBSERVICE__ENTRY = "_entry.asmx";
    }
}
