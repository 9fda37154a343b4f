/*
 * Three nested Windows Forms controls edit a time code through a hosted TIMECODELib ActiveX editor
 * held in the public Editor field. TimeCodeEditor re-raises the editor's events as its own, sends
 * arrow keys and a small vertical scroll bar to the editor's arrow methods, and passes frame rate,
 * address string and frame count straight through to the editor. TimeCodeEditSigned adds a sign
 * button whose text holds the sign, and gives the editor only the unsigned part on Address and
 * Frame. TimeCodeSampleEditor keeps a Renlerix.Utility.TimeCode that converts frames to samples
 * (sample rate 48000 once the display is toggled), can swap the editor for a sample-count box, and
 * tracks the samples beyond whole frames. Its getters first read the visible display into that
 * state, and its setters write the state back out to both displays.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Renlerix.TimeCode
{
 public delegate void ValueChangedDel();

 public class TimeCodeEditor : System.Windows.Forms.UserControl
 {
  #region Events
  /// <summary>
  /// Raised together with NewTimeCode from Editor_NewTimeCode, ValueChanged first.
  /// </summary>
  public event ValueChangedDel		ValueChanged;
  public event EmptyDelegate		EnterPressed;
  public event EmptyDelegate		NewUserChangeBegin;
  public event IntDelegate			NewTimeCodeWithFrame;
  public event EmptyDelegate		NewManualEntryBegin;
  public event IntDelegate			NewInternalTimeCode;
  public event EmptyDelegate		LostFocus;
  public event EmptyDelegate		GotFocus;
  public event EmptyDelegate		EscPressed;
  public event EventHandler		NewTimeCode;

  #endregion Events

  /// <summary>
  /// Values are cast numerically to and from TIMECODELib.TCFrameRate, so the order of the first ten
  /// members must match that enum. The aliases share those values, so FR_NTSC, FR_NDF_2997 and FR30
  /// compare equal.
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
   FR23,
   FR_FILM = FR24,
   FR_PAL = FR25,
   FR_FRAMECOUNT = FRUnspecified,
   FR_NTSC = FR30,
   RATE_30FPS = FR30,
   FPS_30 = FR30,
   FR_NDF_2997 = FR30,
   FR_DF_29_97 = FR30D,
   DF30 = FR30D,
   FR_NDF_5994 = FR60,
   FR_DF_59_94 = FR60D,
   FR_NDF_23976 = FR23
  }

  /// <summary>
  /// The scroll bar's starting value is captured after InitializeComponent sets it to 10000000, so
  /// the first scroll is compared against that value. FrameRate is virtual, so in
  /// TimeCodeSampleEditor this call also sets that class's TimeCode rate. NewTimeCode is subscribed
  /// here because InitializeComponent does not wire it.
  /// </summary>
  public TimeCodeEditor()
  {
   // This call is required by the Windows.Forms Designer.
   InitializeComponent();
   mLastValue = this.vScrollBar1.Value;
   this.FrameRate = TCFrameRate.FR30;
   this.Editor.FrameRate  = TIMECODELib.TCFrameRate.FR30;
   Editor.NewTimeCode += new System.EventHandler(Editor_NewTimeCode);
  }

  public virtual TCFrameRate FrameRate
  {
   get{return (TCFrameRate)this.Editor.FrameRate;}
   set{
    this.Editor.FrameRate = (TIMECODELib.TCFrameRate)value;
   }
  }

  public virtual string Address
  {
   get{return Editor.Address;}
   set{Editor.Address = value;}
  }

  /// <summary>
  /// The long value is cast to int because the editor's Frame is an int.
  /// </summary>
  public virtual long Frame
  {
   get{return Editor.Frame;}
   set{Editor.Frame = (int)value;}
  }
		
  
  #region Events to outside
  private void numericUpDown_ValueChanged(object sender, System.EventArgs e)
  {
  }

  private void numericUpDown1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
  {
  }
  #endregion

  #region Events from control set

  private void Editor_NewTimeCode(object sender, System.EventArgs e)
  {
   if(this.ValueChanged != null)
    this.ValueChanged();
   if(this.NewTimeCode != null)
    this.NewTimeCode(this, e);
  }

  private void Editor_EnterPressed(object sender, System.EventArgs e)
  {
   if(this.EnterPressed != null)
    this.EnterPressed();
  }
  private void Editor_EscPressed(object sender, System.EventArgs e)
  {
   if(this.EscPressed != null)
    this.EscPressed();
  }

  private void Editor_GotFocusEvent(object sender, System.EventArgs e)
  {
   if(this.GotFocus != null)
    this.GotFocus();
  }

  private void Editor_LostFocusEvent(object sender, System.EventArgs e)
  {
   if(this.LostFocus != null)
    this.LostFocus();
  }

  /// <summary>
  /// The ActiveX event carries its frame in e.frame, which is passed on as the IntDelegate
  /// argument.
  /// </summary>
  private void Editor_NewInternalTimeCode(object sender, AxTIMECODELib._DTimeCodeEditEvents_NewInternalTimeCodeEvent e)
  {
   if(NewInternalTimeCode != null)
    NewInternalTimeCode(e.frame);
  }

  private void Editor_NewManualEntryBegin(object sender, System.EventArgs e)
  {
   if(NewManualEntryBegin != null)
    NewManualEntryBegin();
  }

  private void Editor_NewTimeCodeWithFrame(object sender, AxTIMECODELib._DTimeCodeEditEvents_NewTimeCodeWithFrameEvent e)
  {

   if(this.NewTimeCodeWithFrame != null)
    this.NewTimeCodeWithFrame(e.frame);
  }

  private void Editor_NewUserChangeBegin(object sender, System.EventArgs e)
  {
   if(this.NewUserChangeBegin != null)
    NewUserChangeBegin();
  }
  #endregion

  /// <summary>
  /// Returning true marks each arrow key as handled, so arrows step the time code instead of moving
  /// focus. All other keys go to the default processing.
  /// </summary>
  protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
  {
   // Passes the parent's window handle (none once a drop-down has closed) to the editor on every
   // command key, before any arrow is handled.
   Editor.AdderPopupParentWnd = Parent == null ? 0 : Parent.Handle.ToInt32();
   
   // check for the left arrow key
   if (keyData == Keys.Left)
   {
    // process left arrow key
    Editor.LeftArrow();
    return true;
   }

   // check for the right arrow key
   if (keyData == Keys.Right)
   {
    // process right arrow key
    Editor.RightArrow();
    return true;
   }

   // check for the up arrow key
   if (keyData == Keys.Up)
   {
    // process up arrow key
    Editor.UpArrow();
    return true;
   }

   // check for the down arrow key
   if (keyData == Keys.Down)
   {
    // process down arrow key
    Editor.DownArrow();
    return true;
   }

   // return the default
   return base.ProcessCmdKey(ref msg, keyData);
  }



  protected override void Dispose( bool disposing )
  {
   if( disposing )
   {
    if(components != null)
    {
     components.Dispose();
    }
   }
   base.Dispose( disposing );
  }

  #region Component Designer generated code
  /// <summary> 
  /// Required designer variable.
  /// </summary>
  private System.ComponentModel.Container components = null;

  /// <summary>
  /// Required method for Designer support - do not modify 
  /// the contents of this method with the code editor.
  /// </summary>
  private void InitializeComponent()
  {
   System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimeCodeEditor));
   this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
   this.Editor = new AxTIMECODELib.AxTimeCodeEdit();
   ((System.ComponentModel.ISupportInitialize)(this.Editor)).BeginInit();
   this.SuspendLayout();
   //
   // vScrollBar1
   //
   this.vScrollBar1.Location = new System.Drawing.Point(83, 0);
   this.vScrollBar1.Maximum = 1000000000;
   this.vScrollBar1.Name = "vScrollBar1";
   this.vScrollBar1.Size = new System.Drawing.Size(17, 20);
   this.vScrollBar1.TabIndex = 0;
   this.vScrollBar1.Value = 10000000;
   this.vScrollBar1.ValueChanged += new System.EventHandler(this.vScrollBar1_ValueChanged);
   this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll_1);
   //
   // Editor
   //
   this.Editor.Enabled = true;
   this.Editor.Location = new System.Drawing.Point(0, 0);
   this.Editor.Name = "Editor";
   this.Editor.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("Editor.OcxState")));
   this.Editor.Size = new System.Drawing.Size(100, 20);
   this.Editor.TabIndex = 1;
   this.Editor.NewUserChangeBegin += new System.EventHandler(this.Editor_NewUserChangeBegin);
   this.Editor.EscPressed += new System.EventHandler(this.Editor_EscPressed);
   this.Editor.GotFocusEvent += new System.EventHandler(this.Editor_GotFocusEvent);
   this.Editor.NewTimeCodeWithFrame += new AxTIMECODELib._DTimeCodeEditEvents_NewTimeCodeWithFrameEventHandler(this.Editor_NewTimeCodeWithFrame);
   this.Editor.NewManualEntryBegin += new System.EventHandler(this.Editor_NewManualEntryBegin);
   this.Editor.LostFocusEvent += new System.EventHandler(this.Editor_LostFocusEvent);
   this.Editor.EnterPressed += new System.EventHandler(this.Editor_EnterPressed);
   this.Editor.NewInternalTimeCode += new AxTIMECODELib._DTimeCodeEditEvents_NewInternalTimeCodeEventHandler(this.Editor_NewInternalTimeCode);
   //
   // TimeCodeEditor
   //
   this.Controls.Add(this.vScrollBar1);
   this.Controls.Add(this.Editor);
   this.Name = "TimeCodeEditor";
   this.Size = new System.Drawing.Size(100, 20);
   ((System.ComponentModel.ISupportInitialize)(this.Editor)).EndInit();
   this.ResumeLayout(false);

  }
  #endregion
  /// <summary>
  /// Scroll bar value from the previous change, used only to tell the direction of the next one.
  /// </summary>
  int mLastValue ; 
  /// <summary>
  /// Protected so that derived controls can move it and attach their own Scroll handlers.
  /// </summary>
  protected System.Windows.Forms.VScrollBar vScrollBar1;
  #region Event processing

  private void vScrollBar1_ValueChanged(object sender, System.EventArgs e)
  {
   ProcessScrollBarChange();		
  }

  /// <summary>
  /// A lower scroll bar value steps the editor up, and a higher one steps it down. For example, a
  /// move from 10000000 to 9999999 calls UpArrow. The editor's frame is then written back to
  /// itself, and the new value is stored for the next comparison.
  /// </summary>
  protected virtual  void ProcessScrollBarChange()
  {
   if(this.vScrollBar1.Value  < mLastValue)
    this.Editor.UpArrow();
   else
    this.Editor.DownArrow();
   Editor.Frame = Editor.Frame;
   mLastValue = vScrollBar1.Value;
  }
  private void vScrollBar1_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
  {
  }

  #endregion
  private void vScrollBar1_Scroll_1(object sender, System.Windows.Forms.ScrollEventArgs e)
  {}

  public AxTIMECODELib.AxTimeCodeEdit Editor;

 }
}

namespace Renlerix.TimeCode
{
 /// <summary>
 /// The sign is kept only in the sign button, as "+" or "-", while the inherited editor holds the
 /// magnitude.
 /// </summary>
 public class TimeCodeEditSigned : TimeCodeEditor
 {
  private System.Windows.Forms.Button cmdSign;
  private System.Windows.Forms.ToolTip toolTip1;
  /// <summary>
  /// This container is separate from the base class's private one, so each Dispose releases its
  /// own.
  /// </summary>
  private System.ComponentModel.IContainer components;
  public TimeCodeEditSigned()
  {
   InitializeComponent();
   // The editor is moved 20 pixels right to make room for the 18-pixel sign button at x 0.
   this.Editor.Location = new System.Drawing.Point(20,0);
  }
  #region Designer generated
  protected override void Dispose( bool disposing )
  {
   if( disposing )
   {
    if(components != null)
     components.Dispose();
   }
   base.Dispose( disposing );
  }
  private void InitializeComponent()
  {
   this.components = new System.ComponentModel.Container();
   this.cmdSign = new System.Windows.Forms.Button();
   this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
   this.SuspendLayout();
   // 
   // vScrollBar1
   // 
   this.vScrollBar1.Location = new System.Drawing.Point(103, 0);
   this.vScrollBar1.Name = "vScrollBar1";
   this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
   // 
   // cmdSign
   // 
   this.cmdSign.BackColor = System.Drawing.Color.Black;
   this.cmdSign.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
   this.cmdSign.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
   this.cmdSign.ForeColor = System.Drawing.Color.Lime;
   this.cmdSign.Location = new System.Drawing.Point(0, 0);
   this.cmdSign.Name = "cmdSign";
   this.cmdSign.Size = new System.Drawing.Size(18, 19);
   this.cmdSign.TabIndex = 2;
   this.cmdSign.Text = "+";
   this.toolTip1.SetToolTip(this.cmdSign, "Shows sign. Click to change.");
   this.cmdSign.Click += new System.EventHandler(this.cmdSign_Click);
   // 
   // TimeCodeEditSigned
   // 
   this.Controls.Add(this.cmdSign);
   this.Name = "TimeCodeEditSigned";
   this.Size = new System.Drawing.Size(128, 24);
   this.Load += new System.EventHandler(this.TimeCodeEditSigned_Load);
   this.Controls.SetChildIndex(this.cmdSign, 0);
   this.Controls.SetChildIndex(this.vScrollBar1, 0);
   this.ResumeLayout(false);

  }
  #endregion

  #region Add event handlers
  private void vScrollBar1_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
  {}
  #endregion

  private void TimeCodeEditSigned_Load(object sender, System.EventArgs e)
  {
  }

  #region Signed accessor functions

  private void cmdSign_Click(object sender, System.EventArgs e)
  {
   if(IsPos())
    SetNeg();
   else
    SetPos();
  }

  protected bool IsPos()
  {
   return (cmdSign.Text.Equals("+"));
  }

  protected void SetPos()
  {
   cmdSign.Text = "+";
  }

  protected void SetNeg()
  {
   cmdSign.Text = "-";
  }

  /// <summary>
  /// When the sign is hidden, an empty prefix is returned, so Address has no sign even if the text
  /// says "-". Frame and SignAdjustNumber still apply the sign.
  /// </summary>
  protected string GetSignString()
  {
   if(this.cmdSign.Visible)
    return cmdSign.Text;
   return "";
  }

  /// <summary>
  /// Either assignment resets the sign to positive.
  /// </summary>
  public bool ShowSign
  {
   get{return cmdSign.Visible;}
   set{
    cmdSign.Visible = value;
    SetPos();
   }
  }

  /// <summary>
  /// The setter checks only the first character of value, so at most one sign is removed. For
  /// example, "-00:01:00:00" sets the sign negative and gives the editor "00:01:00:00". An empty
  /// string leaves the sign positive and gives the editor the empty string.
  /// </summary>
  public override string Address
  {
   get{return GetSignString() + Editor.Address;}
   set{
    string theCode = value;
    SetPos();
    if(value.Length > 0)
    {
     if(value[0].Equals('+'))
     {
      theCode = theCode.Remove(0,1);
      SetPos();
     }
     if(value[0].Equals('-'))
     {
      theCode = theCode.Remove(0,1);
      SetNeg();
     }
    }
    Editor.Address = theCode;
   }
  }

  /// <summary>
  /// The getter negates the editor's frame when the sign is "-". The setter stores the sign and
  /// gives the editor the absolute value cast to int, so -90 gives sign "-" and editor frame 90.
  /// </summary>
  public override long Frame
  {
   get{return Editor.Frame * ( IsPos() ? 1 : -1);}
   set{
    SetPos();
    if(value < 0)
     SetNeg();
    Editor.Frame = (int)Math.Abs(value);
   }
  }
  #endregion

 }
}

namespace Renlerix.TimeCode
{
 public class TimeCodeSampleEditor : TimeCodeEditSigned
 {
  private System.Windows.Forms.Button button1;
  private System.Windows.Forms.NumericUpDown numSamples;
  private System.ComponentModel.IContainer components;

  /// <summary>
  /// Converts between frames, samples and time code strings at the current frame rate. It is
  /// created before the base constructor runs, so the FrameRate override called from that
  /// constructor can already use it.
  /// </summary>
  protected Renlerix.Utility.TimeCode mTimeCode = new Renlerix.Utility.TimeCode();
  /// <summary>
  /// The editor frame at the time oldRemainder was captured. A later read that finds a different
  /// frame discards the remainder.
  /// </summary>
  protected long mLastFrameValue = 0;
  private System.Windows.Forms.ToolTip toolTip1;
  /// <summary>
  /// Unsigned total sample count; the sign stays on the sign button.
  /// </summary>
  protected long mSamples = 0;
  /// <summary>
  /// Samples beyond whole frames, as reported by mTimeCode after its Samples were last set.
  /// </summary>
  private int oldRemainder = 0;
  private bool mShowingSamples = false;

  /// <summary>
  /// These range settings replace the designer's minimum, so the sample box accepts only 0 up to
  /// this maximum.
  /// </summary>
  public TimeCodeSampleEditor()
  {
   //
   // The InitializeComponent() call is required for Windows Forms designer support.
   //
   InitializeComponent();
   numSamples.Maximum = 4216320000;
   numSamples.Minimum = 0;
   numSamples.Visible = false;
   this.Editor.Visible = true;
   numSamples.Visible = false;
  }

  #region Dispose
  /// <summary>
  /// Clean up any resources being used.
  /// </summary>
  protected override void Dispose( bool disposing )
  {
   if( disposing )
   {
    if (components != null) 
    {
     components.Dispose();
    }
   }
   base.Dispose( disposing );
  }
  #endregion

  #region Component Designer generated code
  /// <summary>
  /// Required method for Designer support - do not modify 
  /// the contents of this method with the code editor.
  /// </summary>
  private void InitializeComponent()
  {
   this.components = new System.ComponentModel.Container();
   System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TimeCodeSampleEditor));
   this.button1 = new System.Windows.Forms.Button();
   this.numSamples = new System.Windows.Forms.NumericUpDown();
   this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
   this.SuspendLayout();
   // 
   // vScrollBar1
   // 
   this.vScrollBar1.Name = "vScrollBar1";
   // 
   // button1
   // 
   this.button1.BackColor = System.Drawing.SystemColors.ControlLight;
   this.button1.Image = ((System.Drawing.Image)(resources.GetObject("button1.Image")));
   this.button1.Location = new System.Drawing.Point(120, 0);
   this.button1.Name = "button1";
   this.button1.Size = new System.Drawing.Size(20, 20);
   this.button1.TabIndex = 2;
   this.toolTip1.SetToolTip(this.button1, "Toggles Between Sample and Frame Display. Changes Color to indicate that a sample" +
    " remainder is present.");
   this.button1.Click += new System.EventHandler(this.button1_Click);
   // 
   // numSamples
   // 
   this.numSamples.BackColor = System.Drawing.Color.Black;
   this.numSamples.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
   this.numSamples.ForeColor = System.Drawing.Color.Lime;
   this.numSamples.Location = new System.Drawing.Point(24, 8);
   this.numSamples.Minimum = new decimal(new int[] {
                                                    100,
                                                    0,
                                                    0,
                                                    -2147483648});
   this.numSamples.Name = "numSamples";
   this.numSamples.Size = new System.Drawing.Size(40, 21);
   this.numSamples.TabIndex = 3;
   this.numSamples.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
   // 
   // TimeCodeSampleEditor
   // 
   this.Controls.Add(this.numSamples);
   this.Controls.Add(this.button1);
   this.Name = "TimeCodeSampleEditor";
   this.Size = new System.Drawing.Size(140, 20);
   this.Controls.SetChildIndex(this.vScrollBar1, 0);
   this.Controls.SetChildIndex(this.button1, 0);
   this.Controls.SetChildIndex(this.numSamples, 0);
   ((System.ComponentModel.ISupportInitialize)(this.numSamples)).EndInit();
   this.ResumeLayout(false);

  }
  #endregion

  #region Local Convert TCFrameRates to Renlerix.Utility.TimeCode.FrameRates
  /// <summary>
  /// Each named rate maps to the FrameRates member of the same name. FRUnspecified and its alias
  /// FR_FRAMECOUNT fall to the default, FR30.
  /// </summary>
  private Renlerix.Utility.TimeCode.FrameRates TCFrameRateToFrameRates(TimeCodeEditor.TCFrameRate rate)
  {
   TimeCodeEditor.TCFrameRate tempRate = (TimeCodeEditor.TCFrameRate)rate;
   switch(tempRate)
   {
    case TimeCodeEditor.TCFrameRate.FR24:
     return Renlerix.Utility.TimeCode.FrameRates.FR24;	
    case TCFrameRate.FR25:
     return Renlerix.Utility.TimeCode.FrameRates.FR25;	
    case TCFrameRate.FR30:
     return Renlerix.Utility.TimeCode.FrameRates.FR30;	
    case TCFrameRate.FR30D:
     return Renlerix.Utility.TimeCode.FrameRates.FR30D;	
    case TCFrameRate.FR48:
     return Renlerix.Utility.TimeCode.FrameRates.FR48;	
    case TCFrameRate.FR50:
     return Renlerix.Utility.TimeCode.FrameRates.FR50;	
    case TCFrameRate.FR60:
     return Renlerix.Utility.TimeCode.FrameRates.FR60;	
    case TCFrameRate.FR60D:
     return Renlerix.Utility.TimeCode.FrameRates.FR60D;	
    case TCFrameRate.FR23:
     return Renlerix.Utility.TimeCode.FrameRates.FR23;	
    default:
     return Renlerix.Utility.TimeCode.FrameRates.FR30;
   }
  }
  #endregion

  #region public functions to set view states
  /// <summary>
  /// Sets both the editor and mTimeCode, so both use the same rate when converting frames to
  /// samples.
  /// </summary>
  public override TCFrameRate FrameRate
  {
   get{return (TCFrameRate)Editor.FrameRate;}
   set{Editor.FrameRate = (TIMECODELib.TCFrameRate)value;
    this.mTimeCode.FrameRate = TCFrameRateToFrameRates(value);
   }
  }

  /// <summary>
  /// The setter clears the remainder, because a time code string sets whole frames only. The sign
  /// is reset to positive before value[0] is read, so an empty or null string throws inside the
  /// try, is swallowed, and leaves only that sign reset behind.
  /// </summary>
  public override string Address
  {
   
   get{
    UpdateInternalSampleValueFromDisplay();
    return GetSignString() + mTimeCode.TimeCodeString;
   }
   set{
    try
    {
     this.SetPos();
     if(value[0] == '+')
     {
      SetPos();
      mTimeCode.TimeCodeString = value.Substring (1);
     }
     else if (value[0] == '-')
     {
      this.SetNeg();
      mTimeCode.TimeCodeString = value.Substring (1);
     }
     else
      mTimeCode.TimeCodeString = value;
     this.mSamples = mTimeCode.Samples;
     this.ClearRemainder();
     UpdateDisplayFromInternalSample();
    }
    catch(Exception)
    {}
   }
  }

  public override long Frame
  {
   get{
    UpdateInternalSampleValueFromDisplay();
    return SignAdjustNumber(mTimeCode.Frames);
   }
   set{
    this.SetPos();
    if(value < 0)
     SetNeg();
    mTimeCode.Frames = Math.Abs((int)value);
    mSamples = mTimeCode.Samples;
    ClearRemainder();
    UpdateDisplayFromInternalSample();
   }
  }

  /// <summary>
  /// The getter adds the remainder to mTimeCode's samples, so the count beyond whole frames is not
  /// lost. The setter stores the frame count in mLastFrameValue, so a later read from the frame
  /// display keeps the remainder as long as the user has not changed the frame.
  /// </summary>
  public long Sample
  {
   get{
    UpdateInternalSampleValueFromDisplay();
    return SignAdjustNumber(mTimeCode.Samples + oldRemainder);
   }
   set{
    this.SetPos();
    if(value < 0)
     SetNeg();
    mSamples = Math.Abs(value);
    mTimeCode.Samples = mSamples;
    oldRemainder = mTimeCode.SampleRemainder;
    mLastFrameValue = mTimeCode.Frames;
    UpdateDisplayFromInternalSample();
   }
  }

  /// <summary>
  /// The display is toggled only when the requested state differs from the current one, so setting
  /// the same value again does nothing.
  /// </summary>
  public bool ShowingSamplesDisplay
  {
   get{return mShowingSamples;}
   set
   {
    if(value == true)
    {
     if(!mShowingSamples)
      this.ToggleDisplay();
    }
    else
    {
     if(mShowingSamples)
      this.ToggleDisplay();
    }
   }
  }

  #endregion

  #region

  /// <summary>
  /// In frame view, the remainder is kept only while the editor still shows mLastFrameValue. For
  /// example, with a remainder of 300 and an unchanged frame, mSamples becomes that frame's samples
  /// plus 300; if the frame has changed, the remainder is dropped.
  /// </summary>
  protected void UpdateInternalSampleValueFromDisplay()
  {
   if(ShowingSamplesDisplay)
    mSamples = (long)numSamples.Value;
   else
   {
    if(mLastFrameValue != this.Editor.Frame)
     oldRemainder = 0;
    mTimeCode.Frames = Editor.Frame;
    mSamples = mTimeCode.Samples + oldRemainder;
   }
   this.UpdateInternalTimeCode();
  }

  protected void UpdateInternalTimeCode()
  {
   mTimeCode.Samples = mSamples;
   oldRemainder = mTimeCode.SampleRemainder;
  }

  protected void UpdateRemainderToolTip()
  {
   if(this.ShowingSamplesDisplay)
    this.toolTip1.SetToolTip(this.button1, "Press to switch to Frame Display.");
   else
    this.toolTip1.SetToolTip(this.button1, "Press to switch to Sample Display. \nSample Remainder indicated by alternate color. \nCurrent Remainder=" + oldRemainder.ToString());
  }

  /// <summary>
  /// A lighter button color shows that a remainder is present.
  /// </summary>
  protected void UpdateSampleFrameButton()
  {
   if(this.oldRemainder != 0)
    this.button1.BackColor = System.Drawing.SystemColors.ControlLightLight;
   else
    this.button1.BackColor = System.Drawing.SystemColors.Control;
   UpdateRemainderToolTip();
  }

  /// <summary>
  /// The button is refreshed only while the editor is visible, so in sample view it keeps the state
  /// set by ToggleDisplay.
  /// </summary>
  protected void UpdateDisplayFromInternalSample ()
  {
   numSamples.Value = mSamples;
   mTimeCode.Samples = mSamples;
   Editor.Frame = this.mTimeCode.Frames;
   if(this.Editor.Visible == true)
    UpdateSampleFrameButton();
  }

  #endregion

  #region Manage Remainder

  private void ClearRemainder()
  {
   oldRemainder = 0;
   UpdateSampleFrameButton ();
  }
  #endregion

  #region Miscellaneous
  /// <summary>
  /// Negates the value when the sign button reads "-", even if the button is hidden.
  /// </summary>
  private long SignAdjustNumber(long theNum)
  {
   return theNum * (IsPos() ? 1 : -1);
  }
  #endregion

  /// <summary>
  /// The frame count is sign-adjusted before it is assigned through Frame, whose setter takes the
  /// sign from the value. A frame count of 0 therefore resets the sign to positive.
  /// </summary>
  private void UpdateFramesFromSamplesDisplay()
  {
   mTimeCode.Samples = (long)numSamples.Value;
   this.Frame = this.SignAdjustNumber(mTimeCode.Frames);
  }


  private void button1_Click(object sender, System.EventArgs e)
  {
   ToggleDisplay();
  }

  /// <summary>
  /// The frame rate and the 48000 sample rate are set again on every toggle, before any conversion.
  /// When switching to samples, the current value, including any remainder, is read into mSamples
  /// before the remainder is zeroed, so the sample box shows the full count. When switching back,
  /// the frame count and remainder are stored after the display is updated, so the next read keeps
  /// the remainder.
  /// </summary>
  private void ToggleDisplay()
  {
   mTimeCode.FrameRate = this.TCFrameRateToFrameRates(this.FrameRate);
   mTimeCode.SampleRate = 48000;
   if(!mShowingSamples)
   {
    UpdateInternalSampleValueFromDisplay();
    oldRemainder = 0;
    // The sample box must be marked shown before UpdateSampleFrameButton runs, so the tooltip offers
    // the switch back to frames.
    numSamples.Visible = true;
    mShowingSamples = true;
    // The sample box takes the editor's place and size, using the control's full height.
    numSamples.Location = Editor.Location;
    numSamples.Size = new System.Drawing.Size(Editor.Width, this.Height);
    UpdateSampleFrameButton();
    Editor.Visible=false;
    UpdateDisplayFromInternalSample();
   }
   else
   {
    UpdateInternalSampleValueFromDisplay();
    numSamples.Visible=false;
    mShowingSamples = false;
    Editor.Visible=true;
    UpdateDisplayFromInternalSample();
    mLastFrameValue = this.mTimeCode.Frames;
    oldRemainder = this.mTimeCode.SampleRemainder;
    UpdateSampleFrameButton();
   }
  }
  #region Scrollbar Handling

  /// <summary>
  /// A scroll step moves to another whole frame, so the remainder is cleared and the button
  /// updated.
  /// </summary>
  protected override void ProcessScrollBarChange()
  {
   base.ProcessScrollBarChange ();
   this.ClearRemainder();
  }

  #endregion
 }
}
