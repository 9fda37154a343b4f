#region

using System;
using System.Runtime.Serialization;
using System.Drawing;

#endregion

namespace Renlerix.NorreNor
{
    /// <summary>
    /// This class adds serialization capibilitieis to the Icon class.
    /// </summary>
	[Serializable]
	public class SerializableIcon : ISerializable
	{
		#region Private data and Constants

		private const string ByteArrayName = "IconBytes";
		private const string IconSizeName = "IconSize";

		private Icon mIcon;

		#endregion
		#region Public properties

		/// <summary>
		/// Gets the base Icon.
		/// </summary>
		public Icon Icon 
		{
			get
			{
				return mIcon;
			}
		}
		
		#endregion

		#region Constructors

		/// <summary>
		/// Create an empty instance.
		/// </summary>
		public SerializableIcon()
		{
		}

		/// <summary>
		/// Clone an icon object.
		/// </summary>
		/// <param name="theIcon">The icon to copy.</param>
		public SerializableIcon(Icon theIcon)
		{
			mIcon = theIcon;
		}

		/// <summary>
		/// Constructor for ISerializable
		/// </summary>
		/// <param name="info">Serialization info.</param>
		/// <param name="context">Serialization context.</param>
		protected SerializableIcon(SerializationInfo info, StreamingContext context)
		{
			try
			{	
				// A missing value makes GetValue throw; the catch below then leaves mIcon null.
				byte[] bytes = info.GetValue(ByteArrayName, typeof(byte[])) as byte[];

				if (bytes != null)
				{
					// The stored height is used as both width and height, so non-square icons come
					// back square.
					mIcon = IconFactory.GetIconFromBytes(bytes, info.GetInt32(IconSizeName));
				}
				else
				{
					mIcon = null;
				}
			}
			catch (Exception e)
			{
			}
		}

		#endregion

		#region ISerializable Members

		/// <summary>
		/// Gets object data for serialziation.
		/// </summary>
		/// <param name="info">Info structure to pass serialization data.</param>
		/// <param name="context">Structure defining the serialization source and destinations.</param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// A null icon writes nothing, and deserializing then yields a null Icon.
			if (mIcon != null)
			{
				// Store the icon bytes together with its size.
				info.AddValue(ByteArrayName, IconFactory.GetIconBytes(mIcon));
				info.AddValue(IconSizeName, mIcon.Height);
			}
		}

		#endregion
	}
}
