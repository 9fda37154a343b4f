/*
 * Contract that builds one Option from a single DataRow.
 */
using System.Data;

namespace Renlerix.Utility.Options
{
    public interface IOptionFactory
    {
        Option GetOption(DataRow row);
    }
}
