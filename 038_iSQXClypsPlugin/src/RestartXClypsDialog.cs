/*
 * Shows a countdown that decides whether a restart goes ahead; the caller reads
 * RestartXClypsResult after the form closes. A one-second Windows Forms timer advances the
 * progress bar, and when the bar reaches its maximum the result is set to true and the form
 * closes. "Restart Now" does the same at once, and "Do Not Restart" closes with false. Each of
 * these three paths stops the timer before closing.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using Renlerix.Utility.Logging;

namespace iSQXClypsPlugin
{
    public partial class RestartXClypsDialog : Form
    {
        public RestartXClypsDialog( int attemptNumber, int countdownSeconds )
        {
            InitializeComponent();

            // Puts the attempt number in the title bar, e.g. "(Attempt 2)".
            this.Text += "(Attempt " + attemptNumber + ")";

            // Stays false unless a path below sets it, so closing the window any other way reports
            // no restart.
            mRestartXClypsResult = false;

            // Each tick adds one, so the maximum equals the countdown length in seconds.
            countDownProgressBar.Maximum = countdownSeconds;
            countDownProgressBar.Value = 0;

            mCountDownTimer = new System.Windows.Forms.Timer();
            mCountDownTimer.Interval = (1000);
            mCountDownTimer.Enabled = true;
            mCountDownTimer.Tick += new EventHandler(mCountDownTimer_Tick);
            mCountDownTimer.Start();

        }

        public bool RestartXClypsResult
        {
            get { return mRestartXClypsResult; }
        }

        bool mRestartXClypsResult;
        System.Windows.Forms.Timer mCountDownTimer;


        void mCountDownTimer_Tick(object sender, EventArgs e)
        {
            countDownProgressBar.Value += 1;
            // Shows the seconds left: with a maximum of 10, the third tick gives 10 - 3 = "7
            // Seconds".
            countDownLabel.Text = (countDownProgressBar.Maximum - countDownProgressBar.Value) + " Seconds";

            if (countDownProgressBar.Value >= countDownProgressBar.Maximum)
            {
                mCountDownTimer.Stop();
                this.mRestartXClypsResult = true;           // Attempt to restart XClyps
                this.Close();
            }
        }

        private void doNotRestartButton_Click(object sender, EventArgs e)
        {
            mCountDownTimer.Stop();
            this.mRestartXClypsResult = false;              // Do not Restart XClyps
            this.Close();
        }

        private void restartNowButton_Click(object sender, EventArgs e)
        {
            mCountDownTimer.Stop();
            this.mRestartXClypsResult = true;              // Restart XClyps
            this.Close();
        }
    }
}
