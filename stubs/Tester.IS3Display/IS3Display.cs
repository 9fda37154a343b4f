// Stand-in for the IS3 image display control (Tester.IS3Display), which can't be had here. It
// decodes the image bytes put in MemoryBuffer (any format GDI+ reads) and draws them, centred or
// filling the control.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Tester
{
	public class IS3Display : Control
	{
		private Image mImage;

		public IS3Display()
		{
			DoubleBuffered = true;
		}

		public bool Center { get; set; }
		public bool Fill { get; set; }
		public byte[] RGBBytes { get; set; }

		public Bitmap DotNetBitmap
		{
			get { return mImage as Bitmap; }
			set { mImage = value; Invalidate(); }
		}

		/// <summary>
		/// The encoded image to show.
		/// </summary>
		public byte[] MemoryBuffer
		{
			set
			{
				using (MemoryStream stream = new MemoryStream(value))
					mImage = new Bitmap(Image.FromStream(stream));
				Invalidate();
			}
		}

		/// <summary>
		/// The size of the image shown.
		/// </summary>
		public IS3Image IS3Img
		{
			get { return new IS3Image(mImage); }
		}

		public uint ImageWidth
		{
			get { return IS3Img.Width; }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (mImage == null)
				return;
			if (Fill)
				e.Graphics.DrawImage(mImage, ClientRectangle);
			else if (Center)
				e.Graphics.DrawImage(mImage, (Width - mImage.Width) / 2, (Height - mImage.Height) / 2);
			else
				e.Graphics.DrawImage(mImage, 0, 0);
		}
	}

	public class IS3Image
	{
		internal IS3Image(Image image)
		{
			Width = image == null ? 0u : (uint)image.Width;
			Height = image == null ? 0u : (uint)image.Height;
		}

		public uint Width { get; private set; }
		public uint Height { get; private set; }
	}
}
