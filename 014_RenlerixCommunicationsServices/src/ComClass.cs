/*
 * Declares an empty class with a fixed COM GUID and no automatically generated class interface.
 */
using System;
using System.Runtime.InteropServices;

namespace Renlerix.Communications.Services
{
	[Guid("1514F84E-C7B0-4639-B0B9-9CAD2E7B25D0")]
	[ClassInterface(ClassInterfaceType.None)]
	public class ComClass
	{
		/// <summary>
		/// COM activation needs a public parameterless constructor.
		/// </summary>
		public ComClass()
		{
		}
	}
}
