/*
 * Lists three request frequencies: always, daily and monthly.
 */
namespace ObriMex.Managers
{
    public enum ServiceRequest
    {
        Always,
        Daily,
        Monthly
    }
}
