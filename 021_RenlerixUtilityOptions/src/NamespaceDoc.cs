/*
 * An empty class, hidden from COM through ComVisible(false).
 */
using System.Runtime.InteropServices;

namespace Renlerix.Utility.Options
{
  [ComVisible(false)]
  public class NamespaceDoc
  {
  }
}
