/*
 * Comparison kinds the comparison converters apply; Between checks an inclusive range.
 */
namespace ObriMex.Models
{
    public enum ComparisonOperator
    {
        Equal = 0,
        NotEqual,
        Greater,
        GreaterEqual,
        Minor,
        MinorEqual,
        Between
    }
}
