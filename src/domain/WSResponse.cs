/*
 * The reply of a web service call. The status defaults to OK, its zero value, so a response that
 * only gets resultString reads as success. resultString holds the result serialized as JSON a
 * second time, and errorMessage goes with ERROR.
 */
namespace Shareable.domain
{
    using System;

    [Serializable]
    public class WSResponse
    {
        private WSStatusCode _statusCode;
        private string _errorMessage;
        private string _resultString;

        public WSStatusCode statusCode { get { return getStatusCode(); } set { setStatusCode(value); } }
        public WSStatusCode getStatusCode() { return _statusCode; }
        public void setStatusCode(WSStatusCode statusCode) { _statusCode = statusCode; }

        public string errorMessage { get { return getErrorMessage(); } set { setErrorMessage(value); } }
        public string getErrorMessage() { return _errorMessage; }
        public void setErrorMessage(string errorMessage) { _errorMessage = errorMessage; }

        public string resultString { get { return getResultString(); } set { setResultString(value); } }
        public string getResultString() { return _resultString; }
        public void setResultString(string resultString) { _resultString = resultString; }
    }
}
