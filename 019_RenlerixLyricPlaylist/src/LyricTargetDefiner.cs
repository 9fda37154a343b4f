/*
 * Defines a playlist target tied to one lyric channel, with the channel stored as a field and
 * carried through serialization. Its id is the fixed LyricTargetID joined by a hyphen to the
 * channel's id. Name and Description are copied from the channel. The first lyric transition type
 * becomes the default transition.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Diagnostics.CodeAnalysis;
using Renlerix.Target;
using Renlerix.Options;

namespace Renlerix.Lyric.Playlist
{
    [Serializable()]
    public class LyricTargetDefiner : TargetDefiner
    {

        public const string LyricTargetID = "129F54C2-9E77-4edc-AAD7-D7B77818D463";
        private const string LyricTargetChannelID = "{0}-{1}";
        private const string LyricChannelName = "Channel {0}";
        private const string ChannelName = "channel";
        private LyricChannelDefiner mChannel;

        #region ctors
        public LyricTargetDefiner(LyricChannelDefiner theChannel)
            : base(GetDefinerID(theChannel.ID), LyricTargetID, LyricMessage.MessageMediaTypes, LyricTransitions.TransitionTypes)
        {
            Name = theChannel.Name;
            Description = theChannel.Description;
            mChannel = theChannel;
            SetDefaultTransition(LyricTransitions.TransitionTypes[0] as ITransitionType);
        }

        /// <summary>
        /// Creates a target definer for the specified channel.  this is used for generation of
        /// playlist targets.
        /// </summary>
        /// <param name="channel"></param>
        /// <returns></returns>
        public static TargetDefiner  GetTargetDefiner(string channel)
        {
            // Falls back to channel number 1 whenever parsing fails, because the exception is
            // swallowed. For example, "3" gives 3, but "abc" or null gives 1.
            int channelNumber = 1;
            try
            {
                channelNumber = Int32.Parse(channel);
            }
            catch (Exception)
            {
            }
            // The raw channel string is still passed alongside the parsed number, so a non-numeric
            // input keeps its text while using number 1.
            TargetDefiner retVal = new LyricTargetDefiner(new LyricChannelDefiner(channelNumber , channel , false , channel));
            return retVal;
        }
        #endregion
        public LyricChannelDefiner ChannelDefiner
        {
            get { return mChannel; }
        }
        public static string GetDefinerID(int boardNumber)
        {
            return GetDefinerID(LyricChannelDefiner.GetIDForBoard(boardNumber));
        }
        /// <summary>
        /// For a channel id "X" this yields "129F54C2-9E77-4edc-AAD7-D7B77818D463-X".
        /// </summary>
        public static string GetDefinerID(string channelID)
        {
            return String.Format(LyricTargetChannelID, LyricTargetID, channelID);
        }

        #region IDefiner
        protected override IDefiner CreateNew()
        {
            // The new definer shares this definer's channel instance.
            return new LyricTargetDefiner(ChannelDefiner);
        }

        protected override IDefiner CreateCopy(IDefiner theCopy)
        {
            return base.CreateCopy(theCopy);
        }
        #endregion

        #region serialization
        private LyricTargetDefiner(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads the channel back under the same "channel" key that GetObjectData writes.
            mChannel = info.GetValue(ChannelName, typeof(LyricChannelDefiner)) as LyricChannelDefiner;
        }
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue(ChannelName, ChannelDefiner);
        }
        #endregion
    }
}
