/*
 * OK is 0, the default, so an unset status reads as success.
 */
namespace Shareable.domain
{
    public enum WSStatusCode
    {
        OK,
        ERROR
    }
}
