/*
 * Contract that applies a regex and a format string either to a plain string or to an option.
 */
using System.Text.RegularExpressions;




namespace Renlerix.Utility.Options
{
    public interface IOptionDataFilter
    {
        string ApplyFilter(Regex expression, string formatString, string originalStr);
        void ApplyFilter(Regex expression, string formatString, IOption option);
    }
}
