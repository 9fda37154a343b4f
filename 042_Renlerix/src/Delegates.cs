/*
 * Callback signatures that carry nothing, an int, a bool, a string, or a flag with text.
 */
namespace Renlerix
{
	public delegate void EmptyDelegate();

	public delegate void IntDelegate(int theValue);

	public delegate void BoolDelegate(bool theValue);

	public delegate void StringDelegate(string theValue);

	public delegate void BoolStringDelegate(bool theFlag, string theText);
}
