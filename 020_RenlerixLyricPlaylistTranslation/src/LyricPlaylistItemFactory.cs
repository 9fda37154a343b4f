/*
 * Builds a LyricPlaylistItem from a flat OptionCollection by sending each option to the message,
 * the target and its transition, the trigger, or the item itself. CreatePlaylistItem first creates
 * the item and its message. It then takes out the channel, transition and trigger options and
 * routes whatever is left by category. Each stage removes what it uses from the caller's
 * collection, so later stages see only leftovers and the caller's collection ends up changed.
 */
using System;
using Renlerix.Utility.Options;
using Renlerix.Lyric;
using Renlerix.Playlist;
using Renlerix.Target;
using Renlerix.Asset;

namespace Renlerix.Lyric.Playlist.Translation
{
	public class LyricPlaylistItemFactory
	{
		public enum OptionCategories {Message,Target,Trigger,Transition, Playlist};
		/// <summary>
		/// Maps option Guids to the category that receives them. Any Guid not listed falls to
		/// Playlist, and no entry maps to Target.
		/// </summary>
		static System.Collections.Hashtable mOptionIDs;

		public const string ChannelNumberID = "3B360AFD-251C-4aeb-9E3A-31271113CB63";
		public const string TriggerID = "E2536CF7-4DCA-4aa1-852E-A7973E23D08B";
		public const string TransitionID = "0D1883C5-551A-4aac-8FB9-C9FB215E3CCA";
		static LyricPlaylistItemFactory()
		{
			mOptionIDs = new System.Collections.Hashtable();
			mOptionIDs.Add(KnownOptions.NameGuid,OptionCategories.Message);
			mOptionIDs.Add(KnownOptions.DescriptionGuid,OptionCategories.Message);
			mOptionIDs.Add(BasePlayableItem.FilenameGuid,OptionCategories.Message);
			mOptionIDs.Add(BasePlayableItem.ThumbnailGuid,OptionCategories.Message);
			mOptionIDs.Add(new Guid(BasePlayableItem.LengthID),OptionCategories.Message);
			mOptionIDs.Add(new Guid(LyricMessage.HasClipOptionID),OptionCategories.Message);
			mOptionIDs.Add(new Guid(LyricMessage.MessageIDOptionID),OptionCategories.Message);
			mOptionIDs.Add(new Guid(TransitionType.TransitionDurationID),OptionCategories.Transition);
		}
		/// <summary>
		/// Looks up OptionId in the table, and unknown ids go to the item itself. For example,
		/// TransitionDurationID gives Transition and IdentifierGuid gives Playlist.
		/// </summary>
		private static OptionCategories GetCategory(IOption theOption)
		{
			if(mOptionIDs.Contains(theOption.OptionId))
			{
				return (OptionCategories)mOptionIDs[theOption.OptionId];
			}
			return OptionCategories.Playlist;
			
		}
		/// <summary>
		/// Default constructor 
		/// </summary>
		public LyricPlaylistItemFactory()
		{
		}
		/// <summary>
		/// The steps run in this order for a reason. The channel target must be set before the
		/// loop, because Target and Transition options are applied to retItem.Target. Taking out
		/// the channel, transition and trigger options first keeps them from reaching
		/// retItem.UpdateOption as playlist options.
		/// </summary>
		public LyricPlaylistItem CreatePlaylistItem(OptionCollection theOptions, Guid PositionGuid, string BaseItemName, string AssetClass, string Channel, string DeviceName, string ItemClassId)
		{
			LyricPlaylistItem retItem = GetLyricPlaylistItem(theOptions);
			// Position and channel are parsed as base-10 text, so "12" gives 12 and non-numeric
			// text throws FormatException.
			retItem.MasterPlaylistPosition = Convert.ToInt32(theOptions[PositionGuid].OptionValue.ToString(),10);
			retItem.BaseObjectName = BaseItemName;

			retItem.PhysicalChannel = Convert.ToInt32(Channel,10);
			retItem.DeviceName = DeviceName;
			retItem.StoryId = AssetClass;

			retItem.ItemClass = ItemClassId;

			GetTargetOptions(theOptions,retItem);

			GetTriggerOptions(theOptions,retItem);
			foreach(IOption theOption in theOptions)
			{
				if(theOption != null)
				{
					switch(GetCategory(theOption))
					{
						case OptionCategories.Message:
							retItem.Message.UpdateOption(theOption);
							break;
						case OptionCategories.Target:
						case OptionCategories.Transition:
							retItem.Target.UpdateOption(theOption);
							break;
						case OptionCategories.Playlist:
							retItem.UpdateOption(theOption);
							break;
						default:
							break;
					}
				}
			}

			return retItem;
		}

		/// <summary>
		/// Transition options are read only when a channel option exists, because the transition is
		/// looked up from the target definer that the channel value selects.
		/// </summary>
		private void GetTargetOptions(OptionCollection theOptions, LyricPlaylistItem item)
		{
			IOption theOption = theOptions[ChannelNumberID];
			if(theOption != null)
			{
				item.ChangeTarget(LyricTargetDefiner.GetTargetDefiner(theOption.OptionValue.ToString()));				
				theOptions.Remove(theOption.OptionId);


				theOption = theOptions[TransitionID];
				if(theOption != null)
				{
					theOptions.Remove(theOption);
					ITransitionType theTransition = item.Target.TargetDefiner.GetSupportedTransition(theOption.OptionValue.ToString());
					// The transition takes the options it recognises, and those are then removed
					// so the final loop does not also hand them to the item or the target.
					theTransition.AddOptions(theOptions);
					foreach(IOption loopOption in theTransition.OptionCollection)
					{
						theOptions.Remove(loopOption);
					}
					
					item.Target.Transition = theTransition;
				}
			}
		}
		/// <summary>
		/// Adds exactly one trigger. It is an immediate trigger only when the value equals
		/// ImmediateTriggerID; any other value, or no option at all, gives a wait trigger.
		/// </summary>
		private void GetTriggerOptions(OptionCollection theOptions, LyricPlaylistItem theItem)
		{
			IOption theOption = theOptions[TriggerID];
			if(theOption != null)
			{
				theOptions.Remove(theOption);
				if( theOption.OptionValue.ToString() == Renlerix.Playlist.TriggerDefiner.ImmediateTriggerID)
					theItem.AddTrigger(Renlerix.Playlist.TriggerDefiner.CreateImmediateTrigger());
				else
					theItem.AddTrigger(Renlerix.Playlist.TriggerDefiner.CreateWaitTrigger());
			}
			else
			{
				theItem.AddTrigger(Renlerix.Playlist.TriggerDefiner.CreateWaitTrigger());
			}

		}
		/// <summary>
		/// The story id comes from the message-ID option or, if that option is absent, from a new
		/// Guid string.
		/// </summary>
		private LyricPlaylistItem GetLyricPlaylistItem(OptionCollection  theOptions)
		{
			string storyID = null ;
			IOption theOption = theOptions[LyricMessage.MessageIDOptionID];
			if(theOption!= null)
			{
				storyID = theOption.OptionValue.ToString();
			}
			else
			{
				storyID = System.Guid.NewGuid().ToString();

			}
			LyricMessage theLyricMessage = new LyricMessage(storyID);
			
			// Iterates a clone so that removals from theOptions do not change the collection being
			// enumerated.
			OptionCollection tempCollection = theOptions.Clone();
			foreach(IOption theOption2 in tempCollection)
			{
				if(GetCategory(theOption2) ==OptionCategories.Message)
				{
					theLyricMessage.UpdateOption(theOption2);
					theOptions.Remove(theOption2);
				}
			}
			// The identifier option is removed whether or not it has a value. With no option or a
			// null value, the item is built without an explicit identifier.
			IOption theOption3 = theOptions[Renlerix.Utility.Options.KnownOptions.IdentifierGuid];
			theOptions.Remove(Renlerix.Utility.Options.KnownOptions.IdentifierGuid);
			if(theOption3 != null &&theOption3.OptionValue != null)
			{
				return new LyricPlaylistItem(theLyricMessage,theOption3.OptionValue.ToString());
			}
			else
			{
				return new LyricPlaylistItem(theLyricMessage);
			}
		}
	}
}
