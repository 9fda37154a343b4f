/*
 * Sorts option objects by Name under current culture rules; a non-IOption argument makes the cast
 * throw InvalidCastException.
 */
using System;
using System.Collections;
using Renlerix.Utility.Options;

namespace Renlerix.Utility.Collections
{
	/// <summary>
	/// Orders options by name.
	/// </summary>
	public class OptionNameComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			return string.Compare(((IOption)x).Name, ((IOption)y).Name, StringComparison.CurrentCulture);
		}
	}
}
