/*
 * Shows a row of five transport buttons and repaints their icons to match a transport state,
 * making some icons flash while the state waits on something. Button clicks never change the state
 * directly: each click works out the next state from the current one and raises
 * TransportStateChangeRequestEvent with it. The displayed state changes only when the
 * TransportState property is set. The setter posts UpdateButtons to the UI thread, and ChangeColor
 * then picks the icon images and registers or unregisters with the shared SystemTimeServer. For
 * flashing states, the server's Tick calls swap one button's image back and forth, and each
 * button's Paint handler draws whichever image its field holds.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Renlerix.Utility;

namespace Renlerix.Solsavel.Shared.AppUtility
{
    public class StartStopControl : System.Windows.Forms.UserControl, ISystemTimeServerConsumer
    {
        /// <summary>
        /// These five image fields hold whatever each button's Paint handler draws next.
        /// ChangeColor and control_Tick replace them, and then refresh the buttons so the change
        /// appears.
        /// </summary>
        protected Color defaultColor = Color.White;
        protected TransportState mTransportState = TransportState.none;
        protected Image mPlay = IconFactory.PlayImageDisabled;
        protected Image mStop = IconFactory.StopImageDisabled;
        protected Image mPause = IconFactory.PauseImageDisabled;
        protected Image mEnd = IconFactory.NextImageDisabled;
        protected Image mBeginning = IconFactory.PrevImageDisabled;
        /// <summary>
        /// The add and remove accessors are synchronized, so subscribing from another thread cannot
        /// interleave with another subscription. Raising the event does not take that lock.
        /// </summary>
        private Transport transportStateChangeRequestEvent;
        public event Transport TransportStateChangeRequestEvent
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { transportStateChangeRequestEvent += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { transportStateChangeRequestEvent -= value; }
        }
        private UltraButton btnGo;
        private UltraButton btnPlay;
        private UltraButton btnPause;
        private UltraButton btnStop;
        private UltraButton btnEnd;

        protected const int DefaultInterval = 500;
        protected const int StandByInterval = 100;
        /// <summary>
        /// This is the shared timer server. The control registers with it only in the states that
        /// flash.
        /// </summary>
        private SystemTimeServer mTimerServer = SystemTimeServer.Instance;
        /// <summary>
        /// Set on every tick from the parity of the tick count, and used to choose between the two
        /// images that alternate.
        /// </summary>
        protected bool mFlashOn;
        /// <summary>
        /// Tracks whether this control is currently added to the timer server, so it is never added
        /// twice and is removed only once.
        /// </summary>
        private bool mTimerRegistered;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The last value passed to EnableButtons.
        /// </summary>
        private bool mEnabled = true;
        /// <summary>
        /// The last state accepted by the TransportState setter. It starts as Stop, matching the
        /// state the constructor shows.
        /// </summary>
        private TransportState mRequestedState = TransportState.Stop;
        /// <summary>
        /// Every button gets a Paint handler so the control's own images are drawn over the stock
        /// button.
        /// </summary>
        public StartStopControl()
        {
            InitializeComponent();
            btnGo.Paint += new PaintEventHandler(btnGo_Paint);
            btnPlay.Paint += new PaintEventHandler(btnPlay_Paint);
            btnPause.Paint += new PaintEventHandler(btnPause_Paint);
            btnStop.Paint += new PaintEventHandler(btnStop_Paint);
            btnEnd.Paint += new PaintEventHandler(btnEnd_Paint);
            // This sets the state field directly and then calls ChangeColor, so the icons match
            // the Stop state from the start.
            mTransportState = TransportState.Stop;
            ChangeColor(false);
        }

        /// <summary>
        /// Besides disposing the designer components, this removes the control from the timer
        /// server so ticks stop once it is gone.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing && mTimerRegistered)
            {
                mTimerRegistered = false;
                mTimerServer.RemoveConsumer(this);
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            btnGo = new Infragistics.Win.Misc.UltraButton();
            btnPlay = new Infragistics.Win.Misc.UltraButton();
            btnPause = new Infragistics.Win.Misc.UltraButton();
            btnStop = new Infragistics.Win.Misc.UltraButton();
            btnEnd = new Infragistics.Win.Misc.UltraButton();

            SuspendLayout();
            // 
            // btnGo
            // 
            this.btnGo.AllowDrop = true;
            this.btnGo.HotTracking = true;
            this.btnGo.Location = new System.Drawing.Point(0, 0);
            this.btnGo.Name = "btnGo";
            this.btnGo.ShowFocusRect = false;
            this.btnGo.Size = new System.Drawing.Size(24, 24);
            this.btnGo.TabIndex = 1;
            this.btnGo.Click += new System.EventHandler(this.btnGo_Click);
            // 
            // btnPlay
            // 
            this.btnPlay.AllowDrop = true;
            this.btnPlay.HotTracking = true;
            this.btnPlay.Location = new System.Drawing.Point(72, 0);
            this.btnPlay.Name = "btnPlay";
            this.btnPlay.ShowFocusRect = false;
            this.btnPlay.Size = new System.Drawing.Size(24, 24);
            this.btnPlay.TabIndex = 3;
            this.btnPlay.Click += new System.EventHandler(this.ultraButton2_Click);
            // 
            // btnPause
            // 
            this.btnPause.AllowDrop = true;
            this.btnPause.HotTracking = true;
            this.btnPause.Location = new System.Drawing.Point(48, 0);
            this.btnPause.Name = "btnPause";
            this.btnPause.ShowFocusRect = false;
            this.btnPause.Size = new System.Drawing.Size(24, 24);
            this.btnPause.TabIndex = 4;
            this.btnPause.Click += new System.EventHandler(this.btnPause_Click);
            // 
            // btnStop
            // 
            this.btnStop.AllowDrop = true;
            this.btnStop.HotTracking = true;
            this.btnStop.Location = new System.Drawing.Point(24, 0);
            this.btnStop.Name = "btnStop";
            this.btnStop.ShowFocusRect = false;
            this.btnStop.Size = new System.Drawing.Size(24, 24);
            this.btnStop.TabIndex = 5;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnEnd
            // 
            this.btnEnd.AllowDrop = true;
            this.btnEnd.HotTracking = true;
            this.btnEnd.Location = new System.Drawing.Point(96, 0);
            this.btnEnd.Name = "btnEnd";
            this.btnEnd.ShowFocusRect = false;
            this.btnEnd.Size = new System.Drawing.Size(24, 24);
            this.btnEnd.TabIndex = 6;
            this.btnEnd.Click += new System.EventHandler(this.btnEnd_Click);
            // 
            // Controls
            // 
            this.Controls.Add(this.btnEnd);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.btnPause);
            this.Controls.Add(this.btnPlay);
            this.Controls.Add(this.btnGo);
            this.Name = "StartStopControl";
            this.Size = new System.Drawing.Size(120, 24);
            ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Runs on the UI thread through BeginInvoke from the TransportState setter. The first call
        /// clears all icons and the timer registration. The second draws the new state's icons.
        /// </summary>
        protected void UpdateButtons(TransportState newKey)
        {
            ChangeColor(true);
            mTransportState = newKey;
            ChangeColor(false);
        }

        /// <summary>
        /// Every call starts from all-disabled icons and an unregistered timer. With useDefault
        /// set, it returns there without refreshing any button. Otherwise only the current state's
        /// icons become active. Pause, Cue, StandBy, CueEnd and RecordCue also register for ticks
        /// so their icons can flash. States not listed in the switch, such as none, keep every icon
        /// disabled.
        /// </summary>
        protected void ChangeColor(bool useDefault)
        {
            mPlay = IconFactory.PlayImageDisabled;
            mPause = IconFactory.PauseImageDisabled;
            mStop = IconFactory.StopImageDisabled;
            mBeginning = IconFactory.PrevImageDisabled;
            mEnd = IconFactory.NextImageDisabled;

            if (mTimerRegistered)
            {
                mTimerRegistered = false;
                mTimerServer.RemoveConsumer(this);
            }

            if (useDefault) return;

            switch (mTransportState)
            {
                case TransportState.Play:
                    mPlay = IconFactory.PlayImageActive;
                    break;
                case TransportState.Pause:
                    mPause = IconFactory.PauseImageActive;
                    mPlay = IconFactory.PlayImageActive;
                    mTimerServer.AddConsumer(this);
                    mTimerRegistered = true;
                    break;
                case TransportState.Stop:
                    mStop = IconFactory.StopImageActive;
                    break;
                case TransportState.Cue:
                    mStop = IconFactory.StopImageActive;
                    mBeginning = IconFactory.PrevImageActive;
                    mTimerServer.AddConsumer(this);
                    mTimerRegistered = true;
                    break;
                case TransportState.StandBy:
                    mStop = IconFactory.StopImageActive;
                    mBeginning = IconFactory.PrevImageActive;
                    mTimerServer.AddConsumer(this);
                    mTimerRegistered = true;
                    break;
                case TransportState.CueEnd:
                    mStop = IconFactory.StopImageActive;
                    mBeginning = IconFactory.PrevImageInactive;
                    mEnd = IconFactory.NextImageActive;
                    mTimerServer.AddConsumer(this);
                    mTimerRegistered = true;
                    break;
                case TransportState.RecordCue:
                    mStop = IconFactory.StopImageActive;
                    mBeginning = IconFactory.RecordCueImageActive;
                    mPlay = IconFactory.RecordImageInactive;
                    mTimerServer.AddConsumer(this);
                    mTimerRegistered = true;
                    break;
                case TransportState.Record:
                    mPlay = IconFactory.RecordImageActive;
                    break;
            }

            // Refresh repaints each button at once, so its Paint handler draws the newly chosen
            // image.
            btnPlay.Refresh();
            btnPause.Refresh();
            btnStop.Refresh();
            btnGo.Refresh();
            btnPause.Refresh();
            btnEnd.Refresh();
        }

        /// <summary>
        /// The Go button toggles: from Cue it requests StandBy, and from any other state it
        /// requests Cue.
        /// </summary>
        private void btnGo_Click(object sender, System.EventArgs e)
        {
            if (mTransportState == TransportState.Cue)
                SendTransportFunctionRequest(TransportState.StandBy);
            else
                SendTransportFunctionRequest(TransportState.Cue);
        }

        private void btnStop_Click(object sender, System.EventArgs e)
        {
            SendTransportFunctionRequest(TransportState.Stop);
        }
        /// <summary>
        /// This is wired to btnPlay. It requests UnPause from Pause, StartFromCue from Cue or
        /// StandBy, and Play from anything else.
        /// </summary>
        private void ultraButton2_Click(object sender, System.EventArgs e)
        {
            switch (mTransportState)
            {
                case TransportState.Pause:
                    SendTransportFunctionRequest(TransportState.UnPause);
                    break;
                case TransportState.Cue:
                case TransportState.StandBy:
                    SendTransportFunctionRequest(TransportState.StartFromCue);
                    break;
                default:
                    SendTransportFunctionRequest(TransportState.Play);
                    break;
            }
        }
        private void btnPause_Click(object sender, System.EventArgs e)
        {
            SendTransportFunctionRequest(TransportState.Pause);
        }

        /// <summary>
        /// With no subscribers, the request is dropped and the click has no effect. The displayed
        /// state only moves if a subscriber sets TransportState in response.
        /// </summary>
        private void SendTransportFunctionRequest(TransportState key)
        {
            if (transportStateChangeRequestEvent != null)
                transportStateChangeRequestEvent(key);
        }

        private void btnGo_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            this.DrawImage(mBeginning, e, this.btnGo.Enabled);
        }

        private void btnPlay_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            this.DrawImage(mPlay, e, this.btnPlay.Enabled);
        }

        private void btnPause_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            this.DrawImage(mPause, e, this.btnPause.Enabled);
        }

        private void btnStop_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            this.DrawImage(mStop, e, this.btnStop.Enabled);
        }

        private void btnEnd_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            this.DrawImage(mEnd, e, this.btnEnd.Enabled);
        }

        /// <summary>
        /// Draws the image at the button's top-left corner at its own pixel size, on top of
        /// whatever the button painted itself.
        /// </summary>
        protected void DrawImage(Image image, PaintEventArgs e, bool enabled)
        {
            e.Graphics.DrawImageUnscaled(image, new Rectangle(0, 0, image.Width, image.Height));
        }

        /// <summary>
        /// Disabling also sets TransportState to none, which clears every icon and stops flashing
        /// once the posted update runs. Re-enabling does not restore an earlier state.
        /// </summary>
        public void EnableButtons(bool enable)
        {
            // Button Enabled flags are written only when the value differs from mEnabled, which
            // starts true, as the buttons do.
            if (mEnabled != enable)
            {
                btnGo.Enabled = enable;
                btnPlay.Enabled = enable;
                btnStop.Enabled = enable;
                btnPause.Enabled = enable;
                btnEnd.Enabled = enable;

                if (!enable)
                {
                    TransportState = TransportState.none;
                }
            }
            mEnabled = enable;
        }

        /// <summary>
        /// The image alternates with the tick count: an even count shows the dimmer image and an
        /// odd count the active one. For example, in Pause, count 4 shows PauseImageInactive and
        /// count 5 shows PauseImageActive. Only the affected button is refreshed; any other state
        /// refreshes the whole control.
        /// </summary>
        private void control_Tick(int count)
        {
            mFlashOn = (count % 2) == 0;

            switch (mTransportState)
            {
                case TransportState.Pause:
                    if (mFlashOn)
                        mPause = IconFactory.PauseImageInactive;
                    else
                        mPause = IconFactory.PauseImageActive;

                    btnPause.Refresh();
                    break;
                case TransportState.Cue:
                case TransportState.StandBy:
                    if (mFlashOn)
                        mBeginning = IconFactory.PrevImageInactive;
                    else
                        mBeginning = IconFactory.PrevImageActive;

                    btnGo.Refresh();
                    break;
                case TransportState.CueEnd:
                    if (mFlashOn)
                        mEnd = IconFactory.NextImageInactive;
                    else
                        mEnd = IconFactory.NextImageActive;

                    btnEnd.Refresh();
                    break;
                case TransportState.RecordCue:
                    if (mFlashOn)
                        mBeginning = IconFactory.PrevImageDisabled;
                    else
                        mBeginning = IconFactory.RecordCueImageActive;

                    btnGo.Refresh();
                    break;
                default:
                    Refresh();
                    break;
            }
        }

        #region ISystemTimeServerConsumer implementation
        /// <summary>
        /// StandBy asks for ticks at 100 instead of the default 500, so its Go icon flashes faster.
        /// </summary>
        public int TickInterval
        {
            get
            {
                if (mTransportState == TransportState.StandBy)
                {
                    return StandByInterval;
                }
                else
                {
                    return DefaultInterval;
                }
            }
        }

        /// <summary>
        /// Called by the timer server while this control is registered; the count drives the flash
        /// phase.
        /// </summary>
        public void Tick(int count)
        {
            control_Tick(count);
        }
        #endregion

        /// <summary>
        /// The End button toggles: from CueEnd it requests StandBy, and from any other state it
        /// requests CueEnd.
        /// </summary>
        private void btnEnd_Click(object sender, System.EventArgs e)
        {
            if (mTransportState == TransportState.CueEnd)
                SendTransportFunctionRequest(TransportState.StandBy);
            else
                SendTransportFunctionRequest(TransportState.CueEnd);
        }

        /// <summary>
        /// The getter returns the displayed state. Right after a set, it can still return the old
        /// value until the posted update has run.
        /// </summary>
        public TransportState TransportState
        {
            get { return mTransportState; }
            set
            {
                // Setting the most recently requested state again does nothing.
                if (mRequestedState == value)
                    return;

                //Don't use Invoke - it will hang the app if the form isn't loaded yet
                if (!Created) return;
                // The value is recorded only after the Created check, so a set made before the
                // handle exists is not remembered and can be repeated later. Because the check is
                // against the last request rather than the shown state, setting Stop on a fresh
                // control changes nothing.
                mRequestedState = value;
                // BeginInvoke queues UpdateButtons on the control's UI thread and returns at once,
                // so the setter can be called from any thread.
                this.BeginInvoke(new UpdateButtonsDelegate(UpdateButtons), new object[] { value });
            }
        }
    }
}
