/*
 * Wraps a lyric message as a playlist media item and drives its take through a fixed sequence of
 * stages. A lyric playlist item accepts only targets whose definer is a LyricTargetDefiner, and
 * reaches its channel through Target, then TargetDefiner, then ChannelDefiner. Whether a channel
 * exists decides whether a fresh take goes to LoadedComplete or Unknown. GetNextTakeStage maps the
 * current stage to the next one and logs each transition.
 */
using System;
using System.Runtime.Serialization;
using Renlerix.Playlist;
using Renlerix.Asset;


namespace Renlerix.Lyric.Playlist
{
    /// <summary>
    /// Stages a take moves through. The transition rules are in LyricPlaylistItem.GetNextTakeStage.
    /// </summary>
    public enum LyricTakeStage
    {
        NoStage = 0,
        Next,	
        LoadedPartial, 
        LoadedComplete,	
        ReloadComplete,
        Started,		
        Paused,		
        Completed,		
        Aborted,		
        Error,
        Unknown			
    }

    [Serializable()]
    public class LyricPlaylistItem : PlaylistMediaItem
    {
        #region ctors
        public LyricPlaylistItem(LyricMessage theMessage)
            : this(theMessage, Guid.NewGuid().ToString())
        { }
        /// <summary>
        /// The id is passed to the base unchanged. The one-argument constructor supplies a new GUID
        /// string.
        /// </summary>
        public LyricPlaylistItem(LyricMessage theMessage, string id)
            : base(theMessage, id)
        { }
        #endregion

        #region IPlaylistItem
        public LyricMessage Message
        {
            // The `as` cast yields null if the playable item is not a LyricMessage.
            get { return PlayableItem as LyricMessage; }
        }

        protected override void SetTarget(PlaylistTarget theTarget)
        {
            // A null target returns early without calling base.SetTarget.
            if (theTarget == null)
            {
                return;
            }
            // Any definer that is not a LyricTargetDefiner, including a null one, throws before
            // base.SetTarget runs.
            if (theTarget.TargetDefiner as LyricTargetDefiner == null)
                throw new Exception("Can only play message on lyric target");

            base.SetTarget (theTarget);
              
        }

        #endregion

        #region properties
        public LyricTargetDefiner TargetDefiner
        {
            get
            {
                if(Target == null)
                    return null;
               // Returns null either when there is no target or when its definer is not lyric.
               return Target.TargetDefiner as LyricTargetDefiner;
            }
        }
        public LyricChannelDefiner Channel
        {
            get
            {
                if(TargetDefiner == null)
                    return null;

                return TargetDefiner.ChannelDefiner;
            }
        }
        #endregion

        #region imethods
        /// <summary>
        /// Only reports whether the item can be played: LoadedComplete when the chain to a channel
        /// resolves, Unknown when any link is null.
        /// </summary>
        public LyricTakeStage PlaylistLoadStage
        {
            get
            {
                if (Channel == null)
                    return LyricTakeStage.Unknown;
                else
                    return LyricTakeStage.LoadedComplete;
            }
        }
 

        /// <summary>
        /// Follows a single path: a fresh, aborted or completed take goes to LoadedComplete, then
        /// Started, then Completed, and back to the start. With an immediate trigger, the fresh
        /// take jumps straight to Started. Without a channel the first step yields Unknown, and
        /// Unknown loops back into the same case.
        /// </summary>
        public LyricTakeStage GetNextTakeStage(LyricTakeStage theCurrentStage)
        {
            LyricTakeStage anAnswer = LyricTakeStage.Unknown;
            switch (theCurrentStage)
            {
                case LyricTakeStage.Aborted:
                case LyricTakeStage.Unknown:
                case LyricTakeStage.NoStage:
                case LyricTakeStage.Next:
                case LyricTakeStage.Completed:
                    if (HasImmediateTrigger)
                    {
                        anAnswer = LyricTakeStage.Started;
                    }
                    else
                    {
                        anAnswer = PlaylistLoadStage;
                    }
                    break;

                // A partial load always advances to a complete load. Nothing else is checked here.
                case LyricTakeStage.LoadedPartial:
                    anAnswer = LyricTakeStage.LoadedComplete;
                    break;

                case LyricTakeStage.LoadedComplete:
                case LyricTakeStage.Paused:
                case LyricTakeStage.ReloadComplete:
                    anAnswer = LyricTakeStage.Started;
                    break;

                case LyricTakeStage.Started:
                    anAnswer = LyricTakeStage.Completed;
                    break;

                // Error is not retried directly. It becomes Unknown, and the next call treats it
                // like a fresh take.
                case LyricTakeStage.Error:
                    anAnswer = LyricTakeStage.Unknown;
                    break;

                default:
                    anAnswer = LyricTakeStage.Unknown;
                    break;
            }
            System.Diagnostics.Trace.WriteLine(String.Format("GETNEXTTAKESTAGE FOR {0} RETURNS {1} ", theCurrentStage.ToString(), anAnswer.ToString()));
            return anAnswer;
        }

        #endregion

        #region IDefiner
        protected override IDefiner CreateNew()
        {
            // The copy goes through the one-argument constructor, so it gets a newly generated id
            // rather than this item's id. Only TransitionType is set explicitly.
            LyricPlaylistItem copy = new LyricPlaylistItem(PlayableItem as LyricMessage);
            copy.TransitionType = TransitionType;
            return copy;
        }
        protected override IDefiner CreateCopy(IDefiner theCopy)
        {
            return base.CreateCopy(theCopy);
        }
        #endregion

        #region serialization
        /// <summary>
        /// No fields beyond the base class are read, matching GetObjectData, which adds nothing of
        /// its own.
        /// </summary>
        protected LyricPlaylistItem(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        #endregion
    }
}
