// Stand-in for the maker's timecode ActiveX control (TIMECODELib / AxTIMECODELib), which can't be
// had here. It is a plain WinForms text box that shows the frame as "hh:mm:ss:ff" (";ff" for the
// drop-frame rates), takes a typed time code on Enter, steps the field under the caret with the
// arrow methods and raises the events the 040 TimeCodeEditor handles.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TIMECODELib
{
	/// <summary>
	/// The rates in the control's own order; 040 casts its TCFrameRate to this one by number.
	/// </summary>
	public enum TCFrameRate
	{
		FRUnspecified,
		FR24,
		FR25,
		FR30,
		FR30D,
		FR48,
		FR50,
		FR60,
		FR60D,
		FR23
	}
}

namespace AxTIMECODELib
{
	public class _DTimeCodeEditEvents_NewTimeCodeWithFrameEvent
	{
		public int frame;

		public _DTimeCodeEditEvents_NewTimeCodeWithFrameEvent(int frame)
		{
			this.frame = frame;
		}
	}

	public class _DTimeCodeEditEvents_NewInternalTimeCodeEvent
	{
		public int frame;

		public _DTimeCodeEditEvents_NewInternalTimeCodeEvent(int frame)
		{
			this.frame = frame;
		}
	}

	public delegate void _DTimeCodeEditEvents_NewTimeCodeWithFrameEventHandler(object sender, _DTimeCodeEditEvents_NewTimeCodeWithFrameEvent e);

	public delegate void _DTimeCodeEditEvents_NewInternalTimeCodeEventHandler(object sender, _DTimeCodeEditEvents_NewInternalTimeCodeEvent e);

	/// <summary>
	/// Derives from TextBox, so the frame is shown and typed as plain text; an AxTimeCodeEdit made
	/// by the Windows Forms ActiveX importer derives from AxHost and hosts the COM control instead.
	/// </summary>
	public class AxTimeCodeEdit : TextBox, ISupportInitialize
	{
		public event EventHandler NewTimeCode;
		public event EventHandler NewUserChangeBegin;
		public event EventHandler EscPressed;
		public event EventHandler GotFocusEvent;
		public event EventHandler NewManualEntryBegin;
		public event EventHandler LostFocusEvent;
		public event EventHandler EnterPressed;
		public event _DTimeCodeEditEvents_NewTimeCodeWithFrameEventHandler NewTimeCodeWithFrame;
		public event _DTimeCodeEditEvents_NewInternalTimeCodeEventHandler NewInternalTimeCode;

		private TIMECODELib.TCFrameRate mFrameRate = TIMECODELib.TCFrameRate.FR30;
		private int mFrame;
		private bool mTyping;

		public AxTimeCodeEdit()
		{
			BackColor = System.Drawing.Color.Black;
			ForeColor = System.Drawing.Color.Lime;
			Text = Address;
		}

		/// <summary>
		/// BeginInit and EndInit do nothing in this stub, whereas in AxHost, EndInit ends the
		/// deferred initialization of the hosted ActiveX control that BeginInit started.
		/// </summary>
		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		/// <summary>The designer's saved state; the stand-in keeps none.</summary>
		public AxHost.State OcxState
		{
			get { return null; }
			set { }
		}

		/// <summary>The window the adder pop-up would open over; the stand-in has no pop-up.</summary>
		public int AdderPopupParentWnd
		{
			get { return 0; }
			set { }
		}

		public TIMECODELib.TCFrameRate FrameRate
		{
			get { return mFrameRate; }
			set
			{
				mFrameRate = value;
				Text = Address;
			}
		}

		/// <summary>Setting the frame from code raises NewInternalTimeCode.</summary>
		public int Frame
		{
			get { return mFrame; }
			set
			{
				mFrame = Math.Max(0, value);
				mTyping = false;
				Text = Address;
				if (NewInternalTimeCode != null)
					NewInternalTimeCode(this, new _DTimeCodeEditEvents_NewInternalTimeCodeEvent(mFrame));
			}
		}

		public string Address
		{
			get { return FramesToAddress(mFrame); }
			set { Frame = AddressToFrames(value); }
		}

		public void LeftArrow()
		{
			SelectionStart = Math.Max(0, SelectionStart - 3);
		}

		public void RightArrow()
		{
			SelectionStart = Math.Min(Text.Length - 1, SelectionStart + 3);
		}

		public void UpArrow()
		{
			Step(1);
		}

		public void DownArrow()
		{
			Step(-1);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				try
				{
					UserSetFrame(AddressToFrames(Text));
				}
				catch (FormatException)
				{
					Text = Address;
				}
				if (EnterPressed != null)
					EnterPressed(this, EventArgs.Empty);
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.Escape)
			{
				mTyping = false;
				Text = Address;
				if (EscPressed != null)
					EscPressed(this, EventArgs.Empty);
				e.Handled = true;
			}
			base.OnKeyDown(e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (!mTyping && !char.IsControl(e.KeyChar))
			{
				mTyping = true;
				if (NewUserChangeBegin != null)
					NewUserChangeBegin(this, EventArgs.Empty);
				if (NewManualEntryBegin != null)
					NewManualEntryBegin(this, EventArgs.Empty);
			}
			base.OnKeyPress(e);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			if (GotFocusEvent != null)
				GotFocusEvent(this, e);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			if (LostFocusEvent != null)
				LostFocusEvent(this, e);
		}

		/// <summary>Steps the field under the caret: hours, minutes, seconds or frames.</summary>
		private void Step(int direction)
		{
			int field = Math.Min(3, SelectionStart / 3);
			int nominal;
			int drop;
			GetRate(out nominal, out drop);
			int[] units = { nominal * 3600, nominal * 60, nominal, 1 };
			int caret = SelectionStart;
			if (NewUserChangeBegin != null)
				NewUserChangeBegin(this, EventArgs.Empty);
			UserSetFrame(Math.Max(0, mFrame + direction * units[field]));
			SelectionStart = caret;
		}

		private void UserSetFrame(int frame)
		{
			mFrame = frame;
			mTyping = false;
			Text = Address;
			if (NewTimeCode != null)
				NewTimeCode(this, EventArgs.Empty);
			if (NewTimeCodeWithFrame != null)
				NewTimeCodeWithFrame(this, new _DTimeCodeEditEvents_NewTimeCodeWithFrameEvent(mFrame));
		}

		private void GetRate(out int nominal, out int drop)
		{
			drop = 0;
			switch (mFrameRate)
			{
				case TIMECODELib.TCFrameRate.FR24:
				case TIMECODELib.TCFrameRate.FR23:
					nominal = 24;
					break;
				case TIMECODELib.TCFrameRate.FR25:
					nominal = 25;
					break;
				case TIMECODELib.TCFrameRate.FR48:
					nominal = 48;
					break;
				case TIMECODELib.TCFrameRate.FR50:
					nominal = 50;
					break;
				case TIMECODELib.TCFrameRate.FR60:
					nominal = 60;
					break;
				case TIMECODELib.TCFrameRate.FR60D:
					nominal = 60;
					drop = 4;
					break;
				case TIMECODELib.TCFrameRate.FR30D:
					nominal = 30;
					drop = 2;
					break;
				default:
					nominal = 30;
					break;
			}
		}

		private string FramesToAddress(int frame)
		{
			int nominal, drop;
			GetRate(out nominal, out drop);
			if (drop > 0)
			{
				int perMinute = nominal * 60 - drop;
				int perTenMinutes = perMinute * 10 + drop;
				int rest = frame % perTenMinutes;
				frame += drop * 9 * (frame / perTenMinutes) + (rest > drop ? drop * ((rest - drop) / perMinute) : 0);
			}
			int seconds = frame / nominal;
			return string.Format("{0:00}:{1:00}:{2:00}{3}{4:00}", seconds / 3600, (seconds / 60) % 60, seconds % 60, drop > 0 ? ";" : ":", frame % nominal);
		}

		private int AddressToFrames(string address)
		{
			string[] parts = address.Trim().Split(':', ';', '.');
			if (parts.Length != 4)
				throw new FormatException("A time code reads hh:mm:ss:ff");
			int nominal, drop;
			GetRate(out nominal, out drop);
			int minutes = int.Parse(parts[0]) * 60 + int.Parse(parts[1]);
			return (minutes * 60 + int.Parse(parts[2])) * nominal + int.Parse(parts[3]) - drop * (minutes - minutes / 10);
		}
	}
}
