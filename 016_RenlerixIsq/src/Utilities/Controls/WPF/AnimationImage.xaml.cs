/*
 * Plays a frame animation in a WPF user control. Frames are added first, then a dispatcher timer
 * runs the sequence. On each tick the control shows the current frame's image, sets the next
 * interval to that frame's delay, and moves to the next frame in a loop. Dispose stops the timer,
 * unhooks its handler and drops the images.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace Renlerix.Isq.Utilities.Controls.WPF
{
    /// <summary>
    /// Interaction logic for AnimationImage.xaml
    /// </summary>
    public partial class AnimationImage : UserControl, IDisposable
    {
        List<AnimationFrame> mFrames = new List<AnimationFrame>();
        int mCurrentFrame;
        DispatcherTimer mTimer = new DispatcherTimer();

        public AnimationImage()
        {
            InitializeComponent();
            mTimer.Tick += new EventHandler(Timer_Tick);
        }

        public void Dispose()
        {
            mTimer.Stop();
            mTimer.Tick -= new EventHandler(Timer_Tick);
            // Release the memory
            mImage.Source = null;
            mFrames.Clear();
        }

        public void StartAnimation()
        {
            // A 1 ms first interval shows the first frame almost at once; each later interval
            // comes from a frame's own delay.
            mTimer.Interval = TimeSpan.FromMilliseconds(1);
            mTimer.Start();
        }

        public void StopAnimation()
        {
            mTimer.Stop();
        }

        public void ResetAnimation()
        {
            // The shown image does not change until the next tick displays frame 0.
            mCurrentFrame = 0;
        }

        public void AddAnimationFrame(AnimationFrame frame)
        {
            mFrames.Add(frame);
        }

        void Timer_Tick(object sender, EventArgs e)
        {
            // The tick indexes mFrames directly, so at least one frame must be added before
            // StartAnimation.
            mImage.Source = mFrames[mCurrentFrame].Image;
            mTimer.Interval = TimeSpan.FromMilliseconds(mFrames[mCurrentFrame].Delay);
            // With 3 frames, index 2 wraps to (2 + 1) % 3 = 0, so the animation repeats.
            mCurrentFrame = (mCurrentFrame + 1) % mFrames.Count;
        }
    }
}
