using System;
using System.Drawing;
using System.Windows.Forms;

namespace Renlerix.Utility
{
	/// <summary>
	/// Shows a frame position as time code at a frame rate, with the remaining time when a length
	/// is known (SetFrame).
	/// </summary>
	public class TimeCodeDisplay : UserControl
	{
		private Label mLabel = new Label();
		private TimeCode mTimeCode = new TimeCode();
		private int mLength;
		private int mStart;

		public TimeCodeDisplay()
		{
			mLabel.Dock = DockStyle.Fill;
			mLabel.TextAlign = ContentAlignment.MiddleCenter;
			mLabel.Font = new Font(FontFamily.GenericMonospace, 12f, FontStyle.Bold);
			mLabel.ContextMenu = new ContextMenu(new MenuItem[] { new MenuItem("Copy", delegate { Clipboard.SetText(mLabel.Text); }) });
			Controls.Add(mLabel);
			ShowTime();
		}

		public int Frame
		{
			get { return mTimeCode.Frames; }
			set { mTimeCode.Frames = value; ShowTime(); }
		}

		public TimeCode.FrameRates FrameRate
		{
			get { return mTimeCode.FrameRate; }
			set { mTimeCode.FrameRate = value; ShowTime(); }
		}

		public bool EnableContextMenu
		{
			get { return mLabel.ContextMenu != null && mLabel.ContextMenu.MenuItems[0].Enabled; }
			set { mLabel.ContextMenu.MenuItems[0].Enabled = value; }
		}

		/// <summary>
		/// Shows the frame, counted from start, and the frames left of length.
		/// </summary>
		public void SetFrame(int length, int frame, int start)
		{
			mLength = length;
			mStart = start;
			Frame = frame;
		}

		private void ShowTime()
		{
			string text = mTimeCode.TimeCodeString;
			if (mLength > 0)
			{
				TimeCode remaining = new TimeCode();
				remaining.FrameRate = mTimeCode.FrameRate;
				remaining.Frames = Math.Max(0, mLength - (mTimeCode.Frames - mStart));
				text += " -" + remaining.TimeCodeString;
			}
			mLabel.Text = text;
		}
	}
}
