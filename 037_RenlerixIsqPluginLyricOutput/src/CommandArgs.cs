/*
 * Holds the values for one output command: command text, item, pause count, file and channel, plus
 * either a single transition name or a pair of in/out effect names with durations. Each
 * constructor fills a different subset, and any field it skips stays null or zero. Clone builds a
 * fresh instance field by field. Equals compares those fields directly, so a clone equals its
 * source.
 */
using System;

namespace Renlerix.Isq.Plugin.LyricOutput
{
	/// <summary>
	/// Working shares value 0 with EffectIn, and None shares value 1 with Other, so each pair is
	/// the same value and compares equal.
	/// </summary>
	public enum Transition
	{
		EffectIn			= 0,
        Other = 1,
        Working = EffectIn,
        None = Other,
	}

	public class CommandArgs : ICloneable, IEquatable<CommandArgs>
	{
		
		public CommandArgs()
		{
		}

		/// <summary>
		/// Leaves TransitionName, both effect names and both durations unset, so they stay null and
		/// zero.
		/// </summary>
		public CommandArgs(string LyricCommands, string theItem, int pauseCount, string file, int Channel)
		{
			mLyricCommand = LyricCommands;
			mtheItem = theItem;
			mpauseCount = pauseCount;
			mfile = file;
			mChannel = Channel;
		}
        /// <summary>
        /// Sets the single TransitionName form; the in/out effect names stay null and both
        /// durations stay 0.
        /// </summary>
        public CommandArgs(string LyricCommands, string theItem, int pauseCount, string file, int Channel, string TransitionNameval)
        {
            mLyricCommand = LyricCommands;
            mtheItem = theItem;
            mpauseCount = pauseCount;
            mfile = file;
            mChannel = Channel;
            mTransitionName = TransitionNameval;
        }
        /// <summary>
        /// Sets the in/out effect form with separate durations; TransitionName stays null.
        /// </summary>
        public CommandArgs(string LyricCommands, string theItem, int pauseCount, string file, int Channel, string inTransitionNameval, string outTransitionName, int inDuration, int outDuration)
        {
            mLyricCommand = LyricCommands;
            mtheItem = theItem;
            mpauseCount = pauseCount;
            mfile = file;
            mChannel = Channel;
            mInEffectName = inTransitionNameval;
            mOutEffectName = outTransitionName;
            mInDuration = inDuration;
            mOutDuration = outDuration;
        }

		public string TransitionName
		{
			get { return mTransitionName; }
			set { mTransitionName = value; }
		}
        public string inEffectName
        {
            get { return mInEffectName; }
            set { mInEffectName = value; }
        }

		public string LyricCommand
		{
			get { return mLyricCommand; }
			set { mLyricCommand = value; }
		}

		public string theItem
		{
			get { return mtheItem; }
			set { mtheItem = value; }
		}

		public int pauseCount
		{
			get { return mpauseCount; }
			set { mpauseCount = value; }
		}

		public string file
		{
			get { return mfile; }
			set { mfile = value; }
		}

		public int Channel
		{
			get { return mChannel; }
			set { mChannel = value; }
		}

        public string outEffectName
        {
            get { return mOutEffectName; }
            set { mOutEffectName = value; }
        }

        public int inDuration
        {
            get { return mInDuration; }
            set { mInDuration = value; }
        }

        public int outDuration
        {
            get { return mOutDuration; }
            set { mOutDuration = value; }
        }

		#region ICloneable Members

		/// <summary>
		/// Copies all ten fields, TransitionName included, into a new instance through the
		/// parameterless constructor, then fills its private fields directly.
		/// </summary>
		public object Clone()
		{
			CommandArgs n = new CommandArgs();

			n.mChannel = this.mChannel;
			n.mfile = this.mfile;
			n.mInDuration = this.mInDuration;
			n.mInEffectName = this.mInEffectName;
            n.mLyricCommand = this.mLyricCommand;
            n.mOutDuration = this.mOutDuration;
            n.mOutEffectName = this.mOutEffectName;
			n.mpauseCount = this.mpauseCount;
			n.mtheItem = this.mtheItem;
			n.mTransitionName = this.mTransitionName;

			return n;
		}

		#endregion

		private string mTransitionName;
		private string mInEffectName;
		private string mLyricCommand;
		private string mtheItem;
		private int mpauseCount;
		private string mfile;
		private int mChannel;
        private string mOutEffectName;
        private int mInDuration;
        private int mOutDuration;

		#region IEquatable<CommandArgs> Members

		/// <summary>
		/// Compares nine fields and leaves out TransitionName, so two instances that differ only in
		/// TransitionName are equal.
		/// </summary>
		public bool Equals(CommandArgs other)
		{
			return
				this.mLyricCommand == other.mLyricCommand &&
				this.mtheItem == other.mtheItem &&
				this.mpauseCount == other.mpauseCount &&
				this.mfile == other.mfile &&
				this.mChannel == other.mChannel &&
				this.mInEffectName == other.mInEffectName &&
                this.mOutEffectName == other.mOutEffectName && 
                this.mInDuration == other.mInDuration &&
                this.mOutDuration == other.mOutDuration;
		}

		#endregion
	}
}
