/*
 * Plan kinds with explicit values 1 to 3, so 0 names none.
 */
namespace ObriMex.Models
{
    public enum PlanType
    {
        Prepaid = 1,
        Controlled = 2,
        Regular = 3
    }
}
