/*
 * Four result states; Processing is 0 and so the default value.
 */
namespace ObriMex.Models
{
    public enum ResultType
    {
        Processing,
        Success,
        Error,
        Maintenance
    }
}
