/*
 * Exception type for a denied permission, carrying an optional message to the base exception.
 */
namespace Shareable.exception
{
    public class ExceptionPermissionDenied : System.Exception
    {
        public ExceptionPermissionDenied() : this("")
        {
        }

        public ExceptionPermissionDenied(string message) : base(message)
        {
        }
    }
}
