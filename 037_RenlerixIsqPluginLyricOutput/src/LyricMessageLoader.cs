namespace Renlerix.Isq.Plugin.LyricOutput
{
    using System.Threading;
    using Renlerix.Isq.Plugin.LyricOutput.Configuration;

    /// <summary>
    /// A load that waits on its own thread until the frame buffer stops animating (and, if so set,
    /// until its Effect In is over), and is dropped if it is cancelled meanwhile.
    /// </summary>
    public class LyricMessageLoader
    {
        private readonly LyricInterface mLyricInterface;
        private volatile bool mCancelled;

        public LyricMessageLoader(LyricInterface lyricInterface)
        {
            this.mLyricInterface = lyricInterface;
        }

        public void Cancel()
        {
            this.mCancelled = true;
        }

        public bool Load(int channel, string fileName, string sceneName)
        {
            return this.Start(channel, () => this.mLyricInterface.LoadFrameBufferMessage(channel, fileName, sceneName));
        }

        public void Load(int channel, string fileName, string sceneName, string effectIn, string effectOut, int inDuration, int outDuration, string inDir, string outDir)
        {
            this.Start(channel, () => this.mLyricInterface.LoadFrameBufferMessage(channel, fileName, sceneName, effectIn, effectOut, inDuration, outDuration, inDir, outDir));
        }

        private bool Start(int channel, ThreadStart load)
        {
            var loader = new Thread(() =>
                {
                    this.mLyricInterface.WaitWhileSceneAnimating(channel);
                    if (PluginConfiguration.Instance.LyricPro_PreventLoadsOnEffectIn)
                    {
                        this.mLyricInterface.WaitWhileEffectInAnimating(channel);
                    }
                    if (!this.mCancelled)
                    {
                        load();
                    }
                });
            loader.IsBackground = true;
            loader.Start();
            return true;
        }
    }
}
