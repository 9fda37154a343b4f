/*
 * Loads a fixed set of icons from resources embedded in the executing assembly into static fields,
 * and converts icons to and from byte arrays and bitmaps. Static initializers run in textual
 * order, so DefaultIcon is loaded before any LoadIcon call that may fall back to it.
 * GetIconBytes(Icon) and GetIconFromBytes form the round trip that SerializableIcon uses to store
 * and rebuild an icon. The conversion helpers catch exceptions and return null instead of
 * throwing.
 */
#region

using System;
using System.IO;
using System.Security.Permissions;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;

#endregion

namespace Renlerix.NorreNor
{
	/// <summary>
	/// Provides the icons embedded in this assembly and helpers to convert icons.
	/// </summary>
	public class IconFactory
	{
		/// <summary>
		/// Resource path passed to every lookup in this class, together with names such as
		/// "_32x32.32x32Audio.ico".
		/// </summary>
		protected const string ResourceFolder = "Renlerix.NorreNor.Icons";

		/// <summary>
		/// Not readonly, and LoadIcon reads it at call time, so reassigning it later leaves already
		/// loaded fields unchanged. If this load fails, DefaultIcon is null, and so is every field
		/// whose own resource is missing.
		/// </summary>
		public static Icon DefaultIcon = Resource.getIconFromEmbeddedResource("_16x16.16x16Group.ico",  System.Reflection.Assembly.GetExecutingAssembly(), "Renlerix.NorreNor.Icons" );

		/// <summary>
		/// getIconFromEmbeddedResource returns null both when no stream is found and when the
		/// stream is not a valid icon, so either case falls back to DefaultIcon here.
		/// </summary>
		protected static Icon LoadIcon(string filename)
		{
			// Uses the embedded-resource path only, unlike GetIconStream and GetIconBytes(string),
			// which go through StreamFromLocalOrEmbeddedResource.
			Icon icon = Resource.getIconFromEmbeddedResource(filename, Assembly.GetExecutingAssembly(), ResourceFolder );

			if (icon == null)
			{
				icon = DefaultIcon;
			}

			return icon;
		}

		/// <summary>
		/// Each field holds either its own icon or the shared DefaultIcon instance, so fields that
		/// fell back are the same object.
		/// </summary>
		public static readonly Icon AudioIcon = LoadIcon("_32x32.32x32Audio.ico");
		public static readonly Icon VideoIcon = LoadIcon("_32x32.32x32Video.ico");
		public static readonly Icon GroupIcon = LoadIcon("_32x32.32x32Group.ico");

		public static readonly Icon GroupIcon16 = LoadIcon("_16x16.16x16Group.ico");
		public static readonly Icon VideoIcon16 = LoadIcon("_16x16.16x16Video.ico");
		public static readonly Icon AudioIcon16 = LoadIcon("_16x16.16x16Audio.ico");

		public static readonly Icon InfoIcon = LoadIcon("about.ico");

		public static readonly Icon AddAudioToGroupIcon = LoadIcon("_16x16.16x16Audio_AddToGroup.ico");
		public static readonly Icon AddVideoToGroupIcon = LoadIcon("_16x16.16x16Video_AddToGroup.ico");
		public static readonly Icon AddGroupIcon = LoadIcon("_16x16.16x16Group_Add.ico");
		public static readonly Icon RecordVideoIcon = LoadIcon("_16x16.16x16Video_Record.ico");
		public static readonly Icon RecordAudioIcon = LoadIcon("_16x16.16x16Audio_Record.ico");
		public static readonly Icon RecordGeneralIcon = LoadIcon("_16x16.16x16General_Record.ico");
		public static readonly Icon IngestVideoIcon = LoadIcon("_16x16.16x16Video_Ingest.ico");
		public static readonly Icon IngestAudioIcon = LoadIcon("_16x16.16x16Audio_Ingest.ico");
		public static readonly Icon GroupDetailsIcon = LoadIcon("_16x16.16x16Group_Details.ico");
		public static readonly Icon TransferGroupIcon = LoadIcon("_16x16.16x16Group_TransferToRemote.ico");
		public static readonly Icon CueGroupIcon = LoadIcon("_16x16.16x16Group_Cue.ico");
		public static readonly Icon PlayGroupIcon = LoadIcon("_16x16.16x16Group_Play.ico");
		public static readonly Icon PlayNextGroup = LoadIcon("_16x16.16x16Group_PlayNext.ico");




		public static readonly Icon LEDGreen = LoadIcon("_16x16.16x16LED_Green.ico");
		public static readonly Icon LEDRed = LoadIcon("_16x16.16x16LED_Red.ico");
		public static readonly Icon LEDYellow = LoadIcon("_16x16.16x16LED_Yellow.ico");
		public static readonly Icon LEDGrey = LoadIcon("_16x16.16x16LED_Gray.ico");

		/// <summary>
		/// Transport icons come in Active, Inactive and Disabled triples, one triple per action.
		/// </summary>
		public static readonly Icon PlayIconActive = LoadIcon("_24x24.24x24Transport_Play_Active.ico");
		public static readonly Icon PlayIconInactive = LoadIcon("_24x24.24x24Transport_Play_Inactive.ico");
		public static readonly Icon PlayIconDisabled = LoadIcon("_24x24.24x24Transport_Play_Disabled.ico");

		public static readonly Icon BackwardIconActive = LoadIcon("_24x24.24x24Transport_Backward_Active.ico");
		public static readonly Icon BackwardIconInactive = LoadIcon("_24x24.24x24Transport_Backward_Inactive.ico");
		public static readonly Icon BackwardIconDisabled = LoadIcon("_24x24.24x24Transport_Backward_Disabled.ico");

		public static readonly Icon ForwardIconActive = LoadIcon("_24x24.24x24Transport_Forward_Active.ico");
		public static readonly Icon ForwardIconInactive = LoadIcon("_24x24.24x24Transport_Forward_Inactive.ico");
		public static readonly Icon ForwardIconDisabled = LoadIcon("_24x24.24x24Transport_Forward_Disabled.ico");

		public static readonly Icon NextIconActive = LoadIcon("_24x24.24x24Transport_Next_Active.ico");
		public static readonly Icon NextIconInactive = LoadIcon("_24x24.24x24Transport_Next_Inactive.ico");
		public static readonly Icon NextIconDisabled = LoadIcon("_24x24.24x24Transport_Next_Disabled.ico");

		public static readonly Icon NextPauseIconActive = LoadIcon("_24x24.24x24Transport_NextPause_Active.ico");
		public static readonly Icon NextPauseIconInactive = LoadIcon("_24x24.24x24Transport_NextPause_Inactive.ico");
		public static readonly Icon NextPauseIconDisabled = LoadIcon("_24x24.24x24Transport_NextPause_Disabled.ico");

		public static readonly Icon PauseIconActive = LoadIcon("_24x24.24x24Transport_Pause_Active.ico");
		public static readonly Icon PauseIconInactive = LoadIcon("_24x24.24x24Transport_Pause_Inactive.ico");
		public static readonly Icon PauseIconDisabled = LoadIcon("_24x24.24x24Transport_Pause_Disabled.ico");

		public static readonly Icon PrevPauseIconActive = LoadIcon("_24x24.24x24Transport_PrevPause_Active.ico");
		public static readonly Icon PrevPauseIconInactive = LoadIcon("_24x24.24x24Transport_PrevPause_Inactive.ico");
		public static readonly Icon PrevPauseIconDisabled = LoadIcon("_24x24.24x24Transport_PrevPause_Disabled.ico");

		public static readonly Icon PrevIconActive = LoadIcon("_24x24.24x24Transport_Prev_Active.ico");
		public static readonly Icon PrevIconInactive = LoadIcon("_24x24.24x24Transport_Prev_Inactive.ico");
		public static readonly Icon PrevIconDisabled = LoadIcon("_24x24.24x24Transport_Prev_Disabled.ico");

		public static readonly Icon StopIconActive = LoadIcon("_24x24.24x24Transport_Stop_Active.ico");
		public static readonly Icon StopIconInactive = LoadIcon("_24x24.24x24Transport_Stop_Inactive.ico");
		public static readonly Icon StopIconDisabled = LoadIcon("_24x24.24x24Transport_Stop_Disabled.ico");

		public static readonly Icon MonitorFullScreen = LoadIcon("_10x10.10x10Symbol_FullScreen.ico");
		public static readonly Icon MonitorHasAudio = LoadIcon("_10x10.10x10Symbol_HasAudio.ico");
		public static readonly Icon MonitorHasKey = LoadIcon("_10x10.10x10Symbol_HasKey.ico");
		public static readonly Icon MonitorHasLooping = LoadIcon("_10x10.10x10Symbol_HasLooping.ico");
		public static readonly Icon MonitorHoldLastFrame = LoadIcon("_10x10.10x10Symbol_HoldLastFrame.ico");
		public static readonly Icon MonitorLower = LoadIcon("_10x10.10x10Symbol_Lower3rd.ico");
		public static readonly Icon MonitorUpper = LoadIcon("_10x10.10x10Symbol_Upper3rd.ico");

		public static readonly Icon DeleteIcon = LoadIcon("_16x16.16x16Delete.ico");
		public static readonly Icon RefreshIcon = LoadIcon("_16x16.16x16Refresh.ico");
		public static readonly Icon ThumbSmallIcon = LoadIcon("_16x16.16x16Thumb_Small.ico");
		public static readonly Icon ThumbMedIcon = LoadIcon("_16x16.16x16Thumb_Medium.ico");
		public static readonly Icon ThumbLargeIcon = LoadIcon("_16x16.16x16Thumb_Large.ico");
		
		public static readonly Icon MonitorIcon = LoadIcon("InterfaceOverlay.ico");

		public static readonly Icon AirChannel = LoadIcon("_16x16.16x16Channel_Air.ico");
		public static readonly Icon PreviewChannel = LoadIcon("_16x16.16x16Channel_Preview.ico");
		public static readonly Icon Channel = LoadIcon("_16x16.16x16Channel.ico");
		public static readonly Icon ChannelLarge = LoadIcon("_32x32.32x32Channels.ico");
		public static readonly Icon AirChannelLarge = LoadIcon("_32x32.32x32Channel_Air.ico");
		public static readonly Icon PreviewChannelLarge = LoadIcon("_32x32.32x32Channel_Preview.ico");
		
		public static readonly Icon LoggingLarge = LoadIcon("_32x32.32x32Logging.ico");
		public static readonly Icon LoggingIcon = LoadIcon("_16x16.16x16Logging.ico");
		public static readonly Icon SystemLarge = LoadIcon("_32x32.32x32System.ico");
		public static readonly Icon SystemIcon = LoadIcon("_16x16.16x16System.ico");
		
		public static readonly Icon DatabaseIcon = LoadIcon("_16x16.16x16Database.ico");
		public static readonly Icon ProBelIcon = LoadIcon("_16x16.16x16ProBel.ico");
		public static readonly Icon VDCPIcon = LoadIcon("_16x16.16x16VDCP.ico");
		
		public static readonly Icon RemoteSystemIcon = LoadIcon("_16x16.16x16Remote.ico");
		public static readonly Icon RemoteSystemLarge = LoadIcon("_32x32.32x32Remote.ico");
		
		public static readonly Icon GearIcon = LoadIcon("_16x16.16x16Gear.ico");
		public static readonly Icon GearNewIcon = LoadIcon("_16x16.16x16Gear_new.ico");
		public static readonly Icon GearDeleteIcon = LoadIcon("_16x16.16x16Gear_delete.ico");
		public static readonly Icon GearOkIcon = LoadIcon("_16x16.16x16Gear_ok.ico");

		public static readonly Icon FolderGear = LoadIcon("_16x16.16x16folder_gear.ico");
		
		public static readonly Icon SecurityIcon = LoadIcon("_16x16.16x16security_agent.ico");
		/// <summary>
		/// The returned stream is not closed here, so the caller owns it and must dispose it.
		/// </summary>
		public static Stream GetIconStream(string filename)
		{
            return Resource.StreamFromLocalOrEmbeddedResource(filename, Assembly.GetExecutingAssembly(), ResourceFolder );
		}

        /// <summary>
        /// Reads the whole resource into an array sized from stream.Length. Any failure returns
        /// null, including a null stream, because stream.Length then throws.
        /// </summary>
        public static byte[] GetIconBytes(string filename)
        {
            try
            {
                using (Stream stream = Resource.StreamFromLocalOrEmbeddedResource(filename, Assembly.GetExecutingAssembly(), ResourceFolder))
                {
					byte[] buffer = new byte[stream.Length];
					stream.Read(buffer, 0, (int) stream.Length);
					return buffer;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

		/// <summary>
		/// Icon.Save writes the icon in .ico format into the memory stream. A null icon throws
		/// inside the try, so the method returns null.
		/// </summary>
		public static byte[] GetIconBytes (Icon icon)
		{
			try
			{
				using (MemoryStream memory = new MemoryStream())
				{
					icon.Save(memory);
					// ToArray returns only the written bytes, so the array holds just the icon.
					return memory.ToArray();
				}
			}
			catch (Exception e)
			{
				return null;
			}
		}

		/// <summary>
		/// The Icon constructor picks the image in the .ico data whose size is closest to the
		/// requested width and height. For example, with 16x16 and 32x32 images and a size of
		/// 32x32, the 32x32 image is used. Null or invalid bytes give null.
		/// </summary>
		public static Icon GetIconFromBytes(byte[] icon, Size theSize)
		{
			if (icon == null)
				return null;

			try
			{
				using (MemoryStream memory = new MemoryStream(icon))
				{
					return new Icon(memory, theSize.Width, theSize.Height);
				}
			}
			catch (Exception e)
			{
				return null;
			}
		}

		/// <summary>
		/// Square-size overload. SerializableIcon passes the stored icon Height here, so a
		/// 32-pixel-high icon is rebuilt at 32x32.
		/// </summary>
		public static Icon GetIconFromBytes(byte[] icon, int size)
		{
			if (icon == null)
				return null;

			try
			{
				using (MemoryStream memory = new MemoryStream(icon))
				{
					return new Icon(memory, size, size);
				}
			}
			catch (Exception e)
			{
				return null;
			}
		}

		/// <summary>
		/// Draws the icon at the origin of a premultiplied 32-bit ARGB bitmap of the icon's own
		/// size. A null icon gives null.
		/// </summary>
		public static Bitmap IconToBitmap (Icon icon)
		{
			if (icon == null)
				return null;

			Bitmap image = new Bitmap(icon.Width, icon.Height, PixelFormat.Format32bppPArgb);

			Graphics graphics = Graphics.FromImage(image);
			using (graphics)
			{
				graphics.DrawIcon(icon, 0, 0);
			}
			
			// Makes every pixel whose colour equals Color.Transparent fully transparent in the
			// finished image.
			image.MakeTransparent(Color.Transparent);

			graphics.Dispose();

			return image;
		}

		#region Not SerializableIcon Functions
		
		/// <summary>
		/// Mirrors the Win32 ICONINFO structure. Sequential layout keeps the field order the
		/// marshaller needs, and the bool marshals as a 4-byte BOOL.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct ICONINFO
		{
			public bool fIcon;
			public int xHotspot;
			public int yHotspot;
			public IntPtr hbmMask;
			public IntPtr hbmColor;
		}

		/// <summary>
		/// Win32 fills in new colour and mask bitmap handles that the caller must free with
		/// DeleteObject. IconToAlphaBitmap does this right after copying the colour bitmap.
		/// </summary>
		[DllImport("user32.dll")]
		static extern bool GetIconInfo(IntPtr hIcon, out ICONINFO piconinfo); 

		[DllImport("gdi32.dll", SetLastError=true)] 
		private static extern bool DeleteObject(IntPtr hObject); 

		/// <summary> 
		/// Returns an Bitmap representation of the Icon. 
		/// </summary> 
		/// <param name="ico">The Icon to get the Bitmap for.</param> 
		/// <returns>A Bitmap representation of the Icon, if succesfull; null 
		/// otherwise.</returns> 
		public static Bitmap IconToAlphaBitmap(Icon ico) 
		    { 
		    try 
				{ 
				if( ico == null ) 
					{ 
					return null; 
					} 

				ICONINFO info; 
				GetIconInfo(ico.Handle, out info); 

				// img is built from the colour bitmap before both handles are released below.
				Bitmap img = Bitmap.FromHbitmap(info.hbmColor); 

				DeleteObject(info.hbmColor); 
				DeleteObject(info.hbmMask); 

				// Below 32 bits per pixel there is no alpha byte to keep. For example, a 24-bit
				// colour bitmap goes straight to ico.ToBitmap.
				if( Image.GetPixelFormatSize(img.PixelFormat) < 32 ) 
					{ 
					return ico.ToBitmap(); 
					} 

				BitmapData bmData;

				// The raw rows are locked and wrapped in a Format32bppArgb bitmap over the same
				// memory, so the fourth byte of each pixel is read as alpha.
				Rectangle bmBounds = new Rectangle(0, 0, img.Width, img.Height); 
				bmData = img.LockBits(bmBounds, ImageLockMode.ReadOnly, img.PixelFormat);

				Bitmap dstBitmap = new Bitmap(bmData.Width, bmData.Height, bmData.Stride, 
					PixelFormat.Format32bppArgb, bmData.Scan0); 

				// Set to true as soon as one pixel has partial alpha, which is any value from 1 to
				// 254. Values of exactly 0 or 255 do not count.
				bool allZero = false;
				for(int y=0; y<bmData.Height; y++)
					{
					for(int x=0; x<bmData.Width; x++)
						{
						// Each pixel takes 4 bytes and each row takes Stride bytes. For example,
						// with a Stride of 128, the pixel at y=2, x=3 is at offset 128*2+4*3=268.
						Color pixel = Color.FromArgb(Marshal.ReadInt32(bmData.Scan0, bmData.Stride*y+4*x));
						// For example, a pixel value of 0x80FF0000 has A=128, so the flag is set
						// and both loops stop.
						if( pixel.A > 0 & pixel.A < 255 )
							{
							allZero = true; 
							break; 
							}
						}
					if( allZero )
						{
						break;
						}
				
					}
				img.UnlockBits(bmData);

				// With partial alpha present, the ARGB view is copied into a new Bitmap so the
				// soft edges keep their alpha. Otherwise alpha is only on or off, and ico.ToBitmap
				// is enough.
				if( allZero ) 
					{ 
					return new Bitmap(dstBitmap); 
					} 
				else 
					{ 
					return new Bitmap(ico.ToBitmap()); 
					} 
				} 
			catch (Exception e) 
			    { 
				// Any failure in the interop or pixel work returns null, matching the summary
				// above.
				return null; 
				} 
		} 
	
		#endregion Not SerializableIcon Functions
	}
}
