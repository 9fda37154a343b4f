/*
 * Declares a readable and writable string Value.
 */
using System;
using System.Windows.Forms;
namespace Renlerix.Utility.ListBoxEx
{
    public interface IBrowser
    {
        String Value
        {
            get;
            set;
        }
    }
}
