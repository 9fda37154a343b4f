using System.Collections;
using System.Xml.Serialization;
using Renlerix.Asset;
using Renlerix.Isq.HealthStatusLib;
using Renlerix.Isq.Utilities.IdleTimeouts;
using Renlerix.Isq.Utilities.IdleTimeouts.Exceptions;
using Renlerix.Isq.Utilities.Logging;
using Renlerix.Isq.Utilities.Macros;
using Renlerix.Target;
using Renlerix.Utility.Options;

namespace Renlerix.Playlist
{
    /// <summary>
    /// Lets XmlSerializer write and read LyricPlaylistItem through this interface type; other
    /// implementations need their own XmlInclude here.
    /// </summary>
    [XmlInclude(typeof(Renlerix.Lyric.Playlist.LyricPlaylistItem))]
    public interface IPlaylistItem : IObjectDefiner
    {
        #region Properties

        /// <summary>
        /// Gets the Target that will be used by this item
        /// </summary>
        PlaylistTarget Target
        {
            // Read-only; use ChangeTarget to switch targets.
            get;
        }

        /// <summary>
        /// Gets the list of Trigger information
        /// </summary>
        IList Triggers
        {
            // Untyped list; entries are added through AddTrigger rather than directly.
            get;
        }

        /// <summary>
        /// Gets/Sets the state of this trigger
        /// </summary>
        /// <remarks>
        /// If true, methods will be allowed to operate on this trigger.
        /// If false, methods will return immediately and do nothing.
        /// </remarks>
        bool Enabled
        {
            get;
            // When false, implementations are expected to make item methods return without acting.
            set;
        }

        /// <summary>
        /// Gets / Sets whether or nont he trigger is available
        /// Typically, this value will be set to false if the Asset included
        /// in the item cannot be found.  The only way to get this back to
        /// true is to either reset the Asset location in the item, or to
        /// delete the item and insert a new one.
        /// </summary>
        bool Available
        {
            get;
            // Once false, only resetting the asset location or replacing the item restores it.
            set;
        }

        /// <summary>
        /// Gets / Sets the byte stream that will be used to store an image
        /// preview of the playlist item.
        /// </summary>
        byte[] ThumbnailBytes
        {
            get;
            // May be null when no preview has been captured.
            set;
        }

        /// <summary>
        /// Gets / Sets the alignment index used to assist the transport
        /// in transitioning an item.
        /// </summary>
        int AlignmentIndex
        {
            get;
            // Used by the transport when transitioning; BaseObjectName is the preferred way to
            // find the target index, so this need not match playlist order.
            set;
        }

        /// <summary>
        /// With the Master Playlist mode, there will be times when we need to know
        /// where we are in the Master Playlist with the other playlist items.
        /// This property will report the theItem postion in the Master Playlist.
        /// </summary>
        int MasterPlaylistPosition
        {
            get;
            // Only meaningful in Master Playlist mode, where it reports the item's place among
            // other playlists' items.
            set;
        }

        /// <summary>
        /// During the editing process, the item may be deleted from a playlist
        /// to create the desired order.  As such, there needs to be a mechanism
        /// introduced to allow objects to be removed from the playlist and not lost
        /// in the editor.
        /// </summary>
        bool RetainedItem
        {
            get;
            // True keeps the item alive in the editor after removal from the playlist, so
            // reordering by delete and insert does not lose it.
            set;
        }

        /// <summary>
        /// Gets / Sets the name of the item's BaseObject, which can then be used to
        /// retrieved the target index it was assigned to.  By doing it this way,
        /// there is no more reliance on the AlignmentIndex being in the correct order
        /// in the Playlist
        /// </summary>
        string BaseObjectName
        {
            get;
            // Key for looking up the assigned target index, independent of AlignmentIndex
            // ordering.
            set;
        }

        /// <summary>
        /// Gets/Set the name of the Playlist Item Data Class that is being used for this 
        /// Playlist Item.  This property will be referenced to determine which URI should be used
        /// to communicate the option data with the Playlist Service and perform the 
        /// authorization check for the the user sending the request.
        /// </summary>
        string ItemClass
        {
            get;
            // Selects the service URI for option data and the user authorization check, so it must
            // match a known data class.
            set;
        }

        /// <summary>
        /// Gets/Set the string that represents the story ID to filter on.
        /// </summary>
        string StoryId
        {
            get;
            // Value filters compare against when selecting items by story.
            set;
        }

        /// <summary>
        /// Gets / Sets the name of assigned Device, such as A50.
        /// </summary>
        string DeviceName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets / Sets the playlist item pychsical channel
        /// </summary>
        int PhysicalChannel
        {
            get;
            // Channel number on the assigned device.
            set;
        }

        /// <summary>
        /// Provides a method to change the Target reference for this trigger
        /// </summary>
        /// <param name="theTarget"></param>
        void ChangeTarget(TargetDefiner theTarget);

        /// <summary>
        /// Adds a trigger to the trigger table
        /// </summary>
        /// <param name="theTrigger"></param>
        void AddTrigger(TriggerDefiner theTrigger);

        /// <summary>
        /// Gets the list of Options that this trigger will use to update
        /// its BaseObject.
        /// </summary>
        OptionCollection OptionCollection
        {
            // Options applied to the BaseObject; replace the whole set with
            // ReplaceOptionCollection.
            get;
        }

        /// <summary>
        /// Gets / Sets the NeedsUpdate flag to determine whether or not this item
        /// contains any information in its option list that needs to be sent once
        /// its BaseObject has been loaded.
        /// </summary>
        bool NeedsUpdate
        {
            get;
            // Set when options still need sending after the BaseObject loads.
            set;
        }

        /// <summary>
        /// Provides a method to change the value of an option.
        /// </summary>
        /// <param name="theOption"></param>
        void UpdateOption(IOption theOption);

        /// <summary>
        /// Gets whether or not this trigger has an immediate trigger
        /// type so it can be transitioned in or removed.
        /// </summary>
        bool HasImmediateTrigger
        {
            // Only items with an immediate trigger can be transitioned in or removed directly.
            get;
        }

        /// <summary>
        /// Gets the trigger that will be returned based upon the Next or Previous
        /// methods being called in the Transport.  LoadIn is returned when the Next
        /// method is called, and LoadOut is returned when Previous is called.
        /// </summary>
        TakeStage LoadTakeStage
        {
            // LoadIn when the transport calls Next, LoadOut when it calls Previous.
            get;
        }

        /// <summary>
        /// Provides a method to replace an existing Option Collection with a new one.
        /// </summary>
        /// <param name="optionCollection">the option collection that replaces the existing one</param>
        void ReplaceOptionCollection(OptionCollection optionCollection);
        
        #endregion
    }
}
