/*
 * A serializable string option tied to FontConverter, whose CreateNew override yields a fresh
 * FontOption.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;
using Renlerix.Utility.Options.Converters;

namespace Renlerix.Utility.Options
{
	[Serializable]
	[TypeConverter(typeof(FontConverter))]
	public class FontOption : StringOption
	{
		protected FontOption(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public FontOption()
		{
		}

		protected override IOption CreateNew()
		{
			return new FontOption();
		}

		public override TypeConverter GetTypeConverter()
		{
			// Passing true skips any custom type descriptor, so the converter comes from the
			// class's TypeConverter attribute.
			return TypeDescriptor.GetConverter(this, true);
		}
	}
}
