/*
 * Defines the stages a playlist item's take passes through on a target (next, loaded, started,
 * paused, completed, aborted, error, reloaded, unknown, none) as shared status instances under one
 * action type id. The static constructor builds each stage with its name and description. It then
 * creates two collections, one for the current stage and one for the next, each seeded with
 * NoStage. Serialization and copying defer to BasicStatus, while CreateNew rebuilds an instance
 * from its ID.
 */
using System;
using System.Runtime.Serialization;

using Renlerix.Status;
using Renlerix.Isq.Shared;

namespace Renlerix.Playlist
{
	[Serializable] 
	public class TakeStage : BasicStatus
	{
		/// <summary>
		/// These are compile-time constants, so the static constructor can use them in any order.
		/// CurrentTakeStageID and NextTakeStageID identify the two collections, and
		/// TakeActionTypeID is the type every stage carries. The rest pair a stage id with its
		/// display name. NextStageID is a stage and is separate from NextTakeStageID.
		/// </summary>
		public const string CurrentTakeStageID                      = "BF16AFD7-C163-43a7-A7C9-148B15BAE924",
							NextTakeStageID                         = "24BA560F-A729-4dee-B7B5-4D8A592C5952",
							TakeActionTypeID                        = "77347BC9-DBBB-4bc2-8ED0-8E3CF3DE483E",
							ItemStartedID                           = "4F4CB0C7-FDB7-447b-9D74-88A1B9597C4A",
							StartedName                             = "Started",
							LoadedStageID                           = "AC7FAEF1-25A9-4cba-A502-D26DD6698D75",
							LoadedName                              = "Loaded",
							UnknownStageID                          = "047ECBE0-F278-4095-95E6-64934298E38F",					 
							UnknownName                             = "Unknown",
							CompletedStageID                        = "36979650-7F31-4d28-8755-06E3FF6BA99D",
							CompletedName                           = "Completed",
							AbortedStageID                          = "EC9655BC-C6D3-4e5d-B412-DE38EE6913A6",
							AbortedName                             = "Aborted",
							ErrorStageID                            = "367C926B-038E-42cb-8B10-91503D33230A",
							ErrorName                               = "Error",
							NextStageID                             = "BB0B6E49-7FB6-4820-90C9-C7E709AE57F3",
							NextName                                = "Next",
							PauseStageID                            = "C75FDEF9-38AD-4a89-BE08-9F5E845A2026",
							PauseName                               = "Paused",
							ReloadedID								= "0D8F7D53-AF8D-4e54-A108-726D8EB0005F",
							ReloadedName							= "Reloaded",

							NoStageName                             = "";

		/// <summary>
		/// These are assigned once in the static constructor, so every use of a stage refers to the
		/// same shared instance.
		/// </summary>
		public static readonly TakeStage                            StartedStage, NoStage, LoadedStage, UnknownStage, CompletedStage, AbortedStage, 
																		ErrorStage,	NextStage, PauseStage,	ReloadedStage;

		static TakeStage()
		{
			NextStage							= new TakeStage(NextStageID);
			NextStage.Name						= NextName;
			NextStage.Description				= @"Item will be next on the target";

			StartedStage                        = new TakeStage(TakeStage.ItemStartedID);							
			StartedStage.Name					= StartedName;
			StartedStage.Description			= @"Item has been started by the target";
	                
			PauseStage                          = new TakeStage(TakeStage.PauseStageID);
			PauseStage.Name                     = PauseName;
			PauseStage.Description              = @"Item has been paused on the target";							
							                    
			// This id is a literal with no matching constant, so other code can only get it
			// through NoStage.ID.
			NoStage								= new TakeStage("2B5B925A-2B97-4294-B8FA-2DA0A788269F");
			NoStage.Name                        = TakeStage.NoStageName;
			NoStage.Description                 = "";

			LoadedStage							= new TakeStage(TakeStage.LoadedStageID);
			LoadedStage.Name					= LoadedName;
			LoadedStage.Description				= "Item has been loaded by the target";
			
			UnknownStage						= new TakeStage(TakeStage.UnknownStageID);
			UnknownStage.Name					= UnknownName;
			UnknownStage.Description			= "The state of the item is unknown";						
												
            CompletedStage						= new TakeStage(TakeStage.CompletedStageID);
			CompletedStage.Name					= CompletedName;
			CompletedStage.Description			= "The item has completed take on target";

			AbortedStage						= new TakeStage(TakeStage.AbortedStageID);
			AbortedStage.Name					= AbortedName;
			AbortedStage.Description			= "The take of this item was aborted by another command";

			ErrorStage							= new TakeStage(TakeStage.ErrorStageID);
			ErrorStage.Name						= ErrorName;
			ErrorStage.Description				= "The take of this item was not completed successfully";
			
			ReloadedStage						= new TakeStage(TakeStage.ReloadedID);
			ReloadedStage.Name					= ReloadedName;
			ReloadedStage.Description			= "The item was loaded and subsequently re-loaded before another take";

			CurrentTakeStageCollection = new StatusCollection(TakeStage.CurrentTakeStageID);
			CurrentTakeStageCollection.Name = "Take Stage";
			// The same NoStage instance goes into both collections; the other stages are created
			// but not added here.
			CurrentTakeStageCollection.AddStatus(NoStage);

			NextTakeStageCollection = new StatusCollection(TakeStage.NextTakeStageID);
			NextTakeStageCollection.Name = "Next Stage";
			NextTakeStageCollection.AddStatus(NoStage);
		}

        /// <summary>
        /// These are declared after the static constructor but assigned inside it, which static
        /// readonly fields allow.
        /// </summary>
        public static readonly StatusCollection CurrentTakeStageCollection, NextTakeStageCollection;

		/// <summary>
		/// Every stage is typed by TakeActionTypeID, and the argument only picks the stage. For
		/// example, new TakeStage(TakeStage.PauseStageID) has the same type and id as PauseStage.
		/// </summary>
		public TakeStage(string takeActionID) : base(TakeActionTypeID, takeActionID)
		{
			
		}
        
		#region ISerializable Members
        /// <summary>
        /// The runtime calls this when deserializing; the class adds no fields, so BasicStatus
        /// restores all state.
        /// </summary>
        protected TakeStage(SerializationInfo info, StreamingContext context) : base(info, context) {}
 
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, UnmanagedCode=true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);  
        }
		#endregion

        protected override IDefiner CreateCopy(IDefiner theCopy)
        {
	        return base.CreateCopy (theCopy);
        }

        protected override IDefiner CreateNew()
        {
	        // Only the ID carries over; Name and Description from the static constructor are not
	        // set on the fresh instance.
	        return new TakeStage(ID);
        }
    }
}
