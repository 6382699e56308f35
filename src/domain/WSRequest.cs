/*
 * A web service call as sent in the posted form field "json": service name, method name and
 * arguments. After a JSON round trip the args come back as plain JSON values, so a reader such as
 * the settings stub converts them with Convert.ToString.
 */
namespace Shareable.domain
{
    using System;

    [Serializable]
    public class WSRequest
    {
        private string _serviceName;
        private string _methodName;
        private object[] _args;

        public string serviceName { get { return getServiceName(); } set { setServiceName(value); } }
        public string getServiceName() { return _serviceName; }
        public void setServiceName(string serviceName) { _serviceName = serviceName; }

        public string methodName { get { return getMethodName(); } set { setMethodName(value); } }
        public string getMethodName() { return _methodName; }
        public void setMethodName(string methodName) { _methodName = methodName; }

        public object[] args { get { return getArgs(); } set { setArgs(value); } }
        public object[] getArgs() { return _args; }
        public void setArgs(object[] args) { _args = args; }
    }
}
