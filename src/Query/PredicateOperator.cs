/*
 * Two ways to join conditions, with Or = 0, the default, and And = 1.
 */
namespace Core.Query
{
    public enum PredicateOperator
    {
        Or, And
    }  
}
