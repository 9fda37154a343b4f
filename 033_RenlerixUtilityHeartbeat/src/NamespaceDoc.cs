/*
 * An empty public class with no members, which is hidden from COM.
 */
using System.Runtime.InteropServices;

namespace Renlerix.Utility.Heartbeat
{
    [ComVisible(false)]
    public class NamespaceDoc
    {
    }
}
