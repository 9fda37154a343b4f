namespace Renlerix.Isq.Plugin.LyricOutput
{
    using System;
    using LyricLib;

    /// <summary>
    /// One scene of a frame buffer as a poll saw it; equal snapshots mean nothing changed.
    /// </summary>
    public class ScenePlayoutSnapshot : IEquatable<ScenePlayoutSnapshot>
    {
        public ScenePlayoutSnapshot(string name, string fileName, int takeState)
        {
            this.Name = name;
            this.FileName = fileName;
            this.TakeState = takeState;
        }

        public string Name { get; private set; }

        public string FileName { get; private set; }

        public int TakeState { get; private set; }

        public bool IsOnCanvas
        {
            get { return (this.TakeState & (int)TakeStates.OnCanvas) != 0; }
        }

        public bool IsOnOutput
        {
            get { return LyricInterface.IsOnOutput(this.TakeState); }
        }

        public bool IsAnimating
        {
            get { return (this.TakeState & (int)TakeStates.Animating) != 0; }
        }

        /// <summary>
        /// The stage as the target poller names it.
        /// </summary>
        public string TakeStage
        {
            get
            {
                if ((this.TakeState & (int)TakeStates.Completed) != 0)
                {
                    return "Completed";
                }
                if (this.IsOnOutput)
                {
                    return LyricInterface.IsPaused(this.TakeState) ? "Paused" : "Started";
                }
                return this.IsOnCanvas ? "Loaded" : "Unknown";
            }
        }

        public bool Equals(ScenePlayoutSnapshot other)
        {
            return other != null && this.Name == other.Name && this.FileName == other.FileName && this.TakeState == other.TakeState;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as ScenePlayoutSnapshot);
        }

        public override int GetHashCode()
        {
            return (this.Name ?? string.Empty).GetHashCode() ^ this.TakeState;
        }
    }
}
