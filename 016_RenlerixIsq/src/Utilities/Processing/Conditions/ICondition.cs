/*
 * Declares one check reporting whether a condition currently holds.
 */
namespace Renlerix.Isq.Utilities.Processing.Conditions
{
    public interface ICondition
    {
        bool IsSatisfied();
    }
}
