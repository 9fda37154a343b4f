/*
 * Defines the output states a playlist item can have as shared status instances: the static
 * constructor builds on-air, loaded and no-state values under one status type id, plus a
 * collection keyed by that same id. Serialization and copying defer to BasicStatus, while
 * CreateNew rebuilds an instance from its ID.
 */
using System;
using System.Runtime.Serialization;

using Renlerix.Status;
using Renlerix.Isq.Shared;

namespace Renlerix.Playlist
{
	[Serializable] 
	public class OutputState : BasicStatus
	{
		/// <summary>
		/// Static field initializers run before the static constructor body, so these ids are
		/// already set when it builds the shared instances.
		/// </summary>
		public static readonly string OutputStateStatusTypeId        = @"{BA39FC11-AC93-49df-A3B3-2AE4486476CA}",
									    OnAirId                      = @"{1D261B88-1963-4acb-B7A9-4C89DEF2E817}",
		                                LoadedStatusId               = @"{7936A21F-61F3-48a4-B248-2A7CF788325D}",
									    NoStateId                    = @"{F35B9724-DAB1-431f-9CE1-6766B7275C9A}";
		
		public static readonly StatusCollection OutputStateStatusCollection;
         
        static OutputState()
		{
			OnAirStatus = new OutputState(OnAirId);
			OnAirStatus.Name = @"OnAirStatus";
			OnAirStatus.Description = @"Item is on output";
			
			LoadedStatus = new OutputState(LoadedStatusId);
			LoadedStatus.Name = @"LoadedStatus";
			LoadedStatus.Description = @"Item is loaded";
			
			NoStateStatus = new OutputState(NoStateId);
			NoStateStatus.Name = @"NoStateStatus";
			NoStateStatus.Description = @"No output state associated with this item";			
			
			OutputStateStatusCollection = new StatusCollection (OutputStateStatusTypeId);
			OutputStateStatusCollection.Name = "Output State";
            // Only NoStateStatus goes into the collection here; OnAirStatus and LoadedStatus are
            // built but not added.
            OutputStateStatusCollection.AddStatus(NoStateStatus);
		}

		public static IStatus OnAirStatus, LoadedStatus, NoStateStatus;

		public OutputState(string id) : base(OutputStateStatusTypeId, id)
		{
			
		}
        
		#region ISerializable Members
        protected OutputState(SerializationInfo info, StreamingContext context) : base(info, context) {}
 
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, UnmanagedCode=true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);  
        }
		#endregion

        protected override IDefiner CreateCopy (IDefiner theCopy)
        {
	        return base.CreateCopy (theCopy);
        }

        protected override IDefiner CreateNew ()
        {
	        // The new instance keeps the ID and gets the output-state type id, but not the Name or
	        // Description set in the static constructor.
	        return new OutputState(ID);
        }
    }
}
