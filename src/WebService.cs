/*
 * Wraps calls to a remote web service. Each request carries a service name, method name and
 * arguments, is serialized to JSON and sent as a "json=" field, and the JSON object in the reply
 * is parsed into a WSResponse whose result string is deserialized into the caller's type. The
 * endpoint URL is resolved lazily through Methods.getUrl and cached in a static field. Application
 * settings are fetched in bulk and kept in a static dictionary keyed by code, which is rebuilt
 * when a code is missing.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Web;
using Shareable.domain;
using Newtonsoft.Json;

namespace Shareable {
	public static class WebService {
		static string defaultASMXURL = "";

		public static void setDefaultASMXUrl(string url) {
			defaultASMXURL = url;
		}

		/// <summary>
		/// The lookup runs only while the cache is empty, and an empty first lookup falls back to
		/// Methods.getUrl(""). Once a non-empty URL is stored, including one set through
		/// setDefaultASMXUrl, it is returned on every later call.
		/// </summary>
		public static string getDefaultASMXSecureUrl() {
			string url = null;
			if (string.IsNullOrEmpty(defaultASMXURL)) {
				url = Methods.getUrl(AppSettingConstants.WEBSERVICE_api_p, AppSettingConstants.WEBSERVICE__ENTRY);
				if (string.IsNullOrEmpty(url)) {
					url = Methods.getUrl("");
				}
			}

			if (string.IsNullOrEmpty(defaultASMXURL)) {
				defaultASMXURL = url;
			}
			return defaultASMXURL;
		}

		public static T processSecureQuick60Seconds<T>(T defaultValue, string serviceName, string methodName, params object[] args) {
			T result = processSecure(defaultValue, out string errorMessage, getDefaultASMXSecureUrl(), 60, serviceName, methodName, args);
			return result;
		}

		public static AppSetting processWebAppSetting(string key) {
			AppSetting result = null;
			result = processSecureQuick60Seconds<AppSetting>(null, "", "", new object[] { "", key });
			return result;
		}

		public static T processSecureIgnoreError<T>(T defaultValue, string url, int timeOutSeconds, string serviceName, string methodName, params object[] args) {
			T result = processSecure(defaultValue, out string errorMessage, url, timeOutSeconds, serviceName, methodName, args);
			return result;
		}

		/// <summary>
		/// An empty url falls back to the cached default, so callers may pass null. The error text
		/// comes from the response and is handed back through errorMessage.
		/// </summary>
		public static T processSecure<T>(T defaultValue, out string errorMessage, string url, int timeOutSeconds, string serviceName, string methodName, params object[] args) {
			T result = defaultValue;
			if (string.IsNullOrEmpty(url)) {
				url = getDefaultASMXSecureUrl();
			}

			WSResponse wsResponse = getResponseSecure(url, timeOutSeconds, serviceName, methodName, args);
			errorMessage = wsResponse.errorMessage;

			result = Methods.deserializeObject2<T>(wsResponse.getResultString(), defaultValue);

			return result;
		}
		public static WSResponse getResponseSecure(string url, int timeOutSeconds, string serviceName, string methodName, params object[] args) {
			WSResponse r = null;
			// This check still applies when the default URL could not be resolved either.
			if (string.IsNullOrEmpty(url)) {
				throw new Exception("url was not defined");
			}
			WSRequest wsRequest = new WSRequest();
			wsRequest.setServiceName(serviceName);
			wsRequest.setMethodName(methodName);
			wsRequest.setArgs(args);
			r = getResponse(url, wsRequest, timeOutSeconds);

			return r;
		}
		static WSResponse getResponse(string url, WSRequest wsRequest, int timeOutSeconds) {
			WSResponse wsResponse = new WSResponse();
			// The status starts as ERROR, so a reply without "{" or a thrown exception yields an
			// error response. A parsed reply replaces the whole object.
			wsResponse.setStatusCode(WSStatusCode.ERROR);

			try {
				string data = "json=" + Methods.serializeObject(wsRequest);
				string s = Methods.getWebServiceData(url, data, timeOutSeconds);

				if (s.Contains("{")) {
					// This keeps the text from the first brace and drops the last character. For
					// example, x{"a":1}y becomes {"a":1}. It assumes exactly one character follows
					// the object.
					s = s.Substring(s.IndexOf("{"));

					s = s.Remove(s.Length - 1);
					
					wsResponse = Methods.getObjectByJSONString<WSResponse>(s);
				} else {
					wsResponse.setErrorMessage(s);
				}

			} catch (Exception e) {
				wsResponse.errorMessage = e.Message;
			}

			return wsResponse;
		}

		static Dictionary<string, AppSetting> dictAppSetting = null;
		/// <summary>
		/// A missing code forces a reload, so each lookup of an unknown code makes a remote call.
		/// It returns null if the code is still absent.
		/// </summary>
		public static AppSetting getApplicationSettingByCode(string code) {
			AppSetting app_Setting = null;

			if (dictAppSetting == null) {
				reloadApplicationSettings();
			}

			if (!dictAppSetting.ContainsKey(code)) {
				reloadApplicationSettings();
			}

			if (dictAppSetting.ContainsKey(code)) {
				app_Setting = dictAppSetting[code];
			}

			return app_Setting;
		}

		public static void reloadApplicationSettings() {
			AppSetting[] arr_AppSetting = new AppSetting[0];
			// The local map is filled first and then assigned, so the static field never holds a
			// partly built map. A duplicate code makes Add throw, which leaves the previous map in
			// place.
			Dictionary<string, AppSetting> dictAppSetting = new Dictionary<string, AppSetting>();

			arr_AppSetting = Methods.processASMX(arr_AppSetting, 60, "", "", new object[] {
				""
			});

			for (int i = 0; i < arr_AppSetting.Length; i++) {
				AppSetting app_Setting = arr_AppSetting[i];
				dictAppSetting.Add(app_Setting.getCode(), app_Setting);
			}

			WebService.dictAppSetting = dictAppSetting;
		}


		/// <summary>
		/// This returns "" when no setting matches the code.
		/// </summary>
		public static string getApplicationValueByCode(string code) {
			string sReturn = "";

			AppSetting app_Setting = getApplicationSettingByCode(code);

			if (app_Setting != null) {
				sReturn = app_Setting.getValue();
			}

			return sReturn;
		}
	}
}
