/*
 * Paints a round light whose colour follows Active. Blinking comes from a WinForms timer that
 * flips a lit flag and repaints. Active and BlinkTime both decide whether the timer runs, and
 * Dispose releases the timer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Renlerix.Utility
{
	/// <summary>
	/// A round status light: drawn in OnColor while Active, else in OffColor; with a BlinkTime
	/// (milliseconds) above 0 an active light blinks.
	/// </summary>
	public class LEDControl : Control
	{
		public enum LEDColors { Off, Red, Yellow, Green }

		private LEDColors mOnColor = LEDColors.Green;
		private LEDColors mOffColor = LEDColors.Off;
		private bool mActive;
		/// <summary>
		/// Starts true so an active light that does not blink shows OnColor; only the timer toggles
		/// it.
		/// </summary>
		private bool mLit = true;
		private Timer mBlinkTimer = new Timer();

		public LEDControl()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
			Size = new Size(16, 16);
			mBlinkTimer.Tick += delegate { mLit = !mLit; Invalidate(); };
		}

		public LEDColors OnColor { get { return mOnColor; } set { mOnColor = value; Invalidate(); } }
		public LEDColors OffColor { get { return mOffColor; } set { mOffColor = value; Invalidate(); } }

		public bool Active
		{
			get { return mActive; }
			set { mActive = value; mLit = true; mBlinkTimer.Enabled = mActive && mBlinkTimer.Interval > 1 && BlinkTime > 0; Invalidate(); }
		}

		public int BlinkTime
		{
			// An interval of 1 reads back as 0, since the setter clamps 0 or less to 1.
			get { return mBlinkTimer.Interval > 1 ? mBlinkTimer.Interval : 0; }
			set { mBlinkTimer.Interval = Math.Max(1, value); mBlinkTimer.Enabled = mActive && value > 0; }
		}

		private static Color ToColor(LEDColors color)
		{
			switch (color)
			{
				case LEDColors.Red: return Color.Red;
				case LEDColors.Yellow: return Color.Yellow;
				case LEDColors.Green: return Color.Lime;
				default: return Color.DimGray;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			// The shorter side minus one keeps the outline's right and bottom edges inside the
			// control: a 16x16 light draws a 15-pixel circle.
			int d = Math.Min(Width, Height) - 1;
			using (Brush brush = new SolidBrush(ToColor(mActive && mLit ? mOnColor : mOffColor)))
				e.Graphics.FillEllipse(brush, 0, 0, d, d);
			e.Graphics.DrawEllipse(Pens.Black, 0, 0, d, d);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				mBlinkTimer.Dispose();
			base.Dispose(disposing);
		}
	}
}
