/*
 * Coordinates group transfers between servers over .NET remoting. On the sending server,
 * StartGroupTransfer registers a SourceTransferManager under a new GUID, raises StartTransferEvent
 * and then calls Transfer asynchronously on the destination server's manager. Transfer registers a
 * DestinationTransferManager under the same GUID and runs the copy. Both tables are keyed by that
 * GUID and TransferComplete removes entries from them. The status, pause, cancel and listener
 * methods find managers by that key, and callers reach the shared object through Instance.
 */
using System;
using System.Net.Sockets;
using System.Runtime.Remoting.Lifetime;
using Renlerix.Solsavel.Shared.BackEndCommon;
using Renlerix.Utility.Logging;
using System.Collections;
using System.Runtime.Remoting;

namespace Renlerix.Solsavel.BackEnd.SolsavelServer 
{
	public delegate bool ManagedCopyHandler();
	/// <summary>
	/// Matches RequestTransfer so that StartGroupTransfer can run it on a thread-pool thread with
	/// BeginInvoke.
	/// </summary>
	public delegate void RequestTransferDelegate(IGroupTransferManager destinationManager, DestinationTransferData data);
	public delegate void StartTransfer(TransferInfo info);
	public delegate void StartTransferRemote(TransferInfo info, IGroupTransferManager sourceManager);

	public class GroupTransferManager: MarshalByRefObject, IGroupTransferManager
	{
		/// <summary>
		/// Transfer GUID to DestinationTransferManager for transfers this server is receiving;
		/// Transfer refuses a new one while any entry is present.
		/// </summary>
		public Hashtable mCurrentDestinationTransfers;
		/// <summary>
		/// Transfer GUID to SourceTransferManager for transfers this server is sending.
		/// </summary>
		public Hashtable mCurrentSourceTransfers;
		public Hashtable mTransferListeners;

		public event StartTransfer StartTransferEvent;
		public event StartTransferRemote StartTransferRemoteEvent;
		protected Logger mLogger;
		protected static GroupTransferManager mGTM= null;

		/// <summary>
		/// Creates the shared instance on first access; the protected constructor leaves this
		/// property as the way in.
		/// </summary>
		public static GroupTransferManager Instance
		{
			get
			{
				if (mGTM == null)
				{
					mGTM= new GroupTransferManager();
				}

				return mGTM;
			}
		}
		
		protected GroupTransferManager()
		{
			// The synchronized wrappers serialize individual table calls, since RequestTransfer
			// reads the tables on a thread-pool thread while remoting calls reach them on other
			// threads.
			mCurrentSourceTransfers= Hashtable.Synchronized(new Hashtable());			
			mCurrentDestinationTransfers= Hashtable.Synchronized(new Hashtable());

			mLogger= new Logger("SolsavelServer", "FileTransferManager");
		}

		/// <summary>
		/// Builds a snapshot of source entries followed by destination entries; if anything throws,
		/// the exception is logged and null is returned instead of a partial list.
		/// </summary>
		public ArrayList CurrentTransfers
		{
			get
			{
				try
				{
					ArrayList data= new ArrayList();
					// Assigned field by field without new, so TransferDetail is a struct; each Add
					// boxes a copy, which makes reusing ft across iterations harmless.
					TransferDetail ft;
					ITransferManager firstMan;
 
					foreach (string guid in mCurrentSourceTransfers.Keys)
					{
						firstMan= (ITransferManager) mCurrentSourceTransfers[guid];
						ft.Info= firstMan.TransferInfo;
						ft.Status= firstMan.CurrentStatus;
						data.Add(ft);
					}

					foreach (string guid in mCurrentDestinationTransfers.Keys)
					{
						firstMan= (ITransferManager) mCurrentDestinationTransfers[guid];
						ft.Info= firstMan.TransferInfo;
						ft.Status= firstMan.CurrentStatus;
						data.Add(ft);
					}

					return data;
				}
				catch (Exception e)
				{
					mLogger.LogException(e);
					return null;
				}
			}
		}

		/// <summary>
		/// Asks a possibly remote source manager to start a transfer and returns its GUID; a null
		/// GUID from that manager becomes an exception, which is logged and rethrown.
		/// </summary>
		public string StartTransferRemote(IGroupTransferManager sourceManager, string sourceName, ArrayList groups, 
			RemotingTransferObjectFactory factory, string destinationName, string destinationID)
		{
			try
			{
				string guid= sourceManager.StartGroupTransfer(groups, factory, destinationName, destinationID);
								
				if (guid==null)
				{
					throw new Exception("Could not invoke transfer");
				}

				// Server-to-server copy (IE: first time stage creation).  No TaskNotification required
				if (destinationID != AppMOFactory.AppMO.SystemID && StartTransferRemoteEvent != null)
				{
					StartTransferRemoteEvent(new TransferInfo(sourceName, destinationName, groups.Count, guid), sourceManager);
				}

				return guid;
			}
			catch (Exception e)
			{
				mLogger.LogException(e);
				throw e;
			} 
		}

		/// <summary>
		/// Entry point to perform a transfer from this object to the destination object
		/// </summary>
		/// <param name="groups">List of approved group objects in GroupMO format</param>
		/// <param name="factory">The factory that supplies the manager on the destination server</param>
		/// <returns>the ID for the transfer</returns>
		public string StartGroupTransfer(ArrayList groups, RemotingTransferObjectFactory factory, string destinationName, string destinationID)
		{
			DestinationTransferData data= new DestinationTransferData();
			SourceTransferManager sm;
 
			IGroupTransferManager destinationManager;
			RequestTransferDelegate rtd;

			try
			{
				// Rejecting a same-system destination throws ArgumentException, which is rethrown
				// below; every other failure is logged and returns null.
				if (destinationID== AppMOFactory.AppMO.SystemID)
				{
					throw new ArgumentException("Destination and source systems cannot be the same.");
				}

				destinationManager= factory.GetTransferManager();

				data.Groups= groups;				
				data.Factory= AppMOFactory.AppMO.TransferFactory;
				// This GUID identifies the transfer on both servers, because it travels in data to
				// the destination's Transfer.
				data.TransferGuid= System.Guid.NewGuid().ToString();
				data.SourceName= AppMOFactory.AppMO.SystemName;

				sm= new SourceTransferManager(new TransferInfo(data.SourceName, destinationName, data.Groups.Count, data.TransferGuid));
				// Registered before the asynchronous request so that RequestTransfer's failure
				// path can find it through GetSourceManager.
				mCurrentSourceTransfers.Add(data.TransferGuid, sm);
				
				if (StartTransferEvent != null)
				{
					StartTransferEvent(new TransferInfo(AppMOFactory.AppMO.SystemName, destinationName, 
						groups.Count, data.TransferGuid));					
				} 

				rtd = new RequestTransferDelegate(RequestTransfer);
				// The delegate itself is passed as state so that CallbackMethod can call
				// EndInvoke; the GUID is returned before the destination has finished.
				rtd.BeginInvoke(destinationManager, data,new AsyncCallback(CallbackMethod),rtd);

				return data.TransferGuid;
			}
			catch (ArgumentException e)
			{
				throw e;
			}
			catch (Exception e)
			{
				// If the failure came after the GUID was created, TransferComplete drops any
				// source entry already added.
				if (data.TransferGuid != null && data.TransferGuid.Length >0)
				{
					TransferComplete(data.TransferGuid); 
				}
				
				mLogger.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// Completes the asynchronous call; RequestTransfer catches its own exceptions, so
		/// EndInvoke normally has none to rethrow.
		/// </summary>
		private void CallbackMethod(IAsyncResult ar)
		{
			RequestTransferDelegate del= (RequestTransferDelegate)ar.AsyncState;

			del.EndInvoke(ar);
		}

		protected void RequestTransfer(IGroupTransferManager destinationManager, DestinationTransferData data)
		{
			string msg= "";

			try
			{
				// A Failed result is turned into an exception so that it and remote exceptions
				// share one path, which ends the source manager with a message.
				if (destinationManager.Transfer(data) == TransferResult.Failed)
				{
					throw new ApplicationException("Destination transfer failed");
				}
			}
			catch (Exception e)
			{
				mLogger.LogException(e);
				msg= "Could not complete transfer";

				SourceTransferManager man= GetSourceManager(data.TransferGuid);

				if (man != null)
				{
					man.EndTransfer(msg, e.Message);
				}
			}
		}
		#region Parent transfer methods

		public void TransferComplete(string guid)
		{
			// A null or empty GUID is ignored; a GUID missing from either table is skipped without
			// error.
			if (guid == null || guid.Length == 0)
				return;

			if (mCurrentSourceTransfers.ContainsKey(guid))
			{
				mCurrentSourceTransfers.Remove(guid);
			}

			if (mCurrentDestinationTransfers.Contains(guid))
			{
				mCurrentDestinationTransfers.Remove(guid);
			}		
		}
		#endregion

		#region Child-side methods

		public ISourceTransferManager GetSourceTM(string guid)
		{
			return GetSourceManager(guid);
		}

		public TransferResult Transfer(DestinationTransferData data)
		{
			// Throws outside the try, so the caller gets an exception rather than
			// TransferResult.Failed.
			if (mCurrentDestinationTransfers.Count != 0)
			{
				throw new ApplicationException("Transfer already in progress, please try again later");
			}

			try
			{
				DestinationTransferManager dm;

				mLogger.LogInfo("Destination Transfer Request: "+ data.ToString());

				dm= new DestinationTransferManager();
				mCurrentDestinationTransfers.Add(data.TransferGuid, dm);

				if (StartTransferEvent != null)
				{
					StartTransferEvent(new TransferInfo(data.SourceName, AppMOFactory.AppMO.SystemName, 
						data.Groups.Count, data.TransferGuid));					
				} 
				
				// Runs on the calling thread, so a remote caller's Transfer call returns only
				// after the copy ends.
				dm.TransferGroups(ref data);
				return TransferResult.Succeeded; 
			}
			catch (Exception e)
			{
				// Removing the entry on failure clears the destination table, so a later Transfer
				// is no longer refused.
				TransferComplete(data.TransferGuid);
				mLogger.LogException(e); 
				return TransferResult.Failed; 
			}
		}

		public void PauseTransfer(string guid, bool pause)
		{
			// An unknown GUID is silently ignored.
			if (mCurrentSourceTransfers.Contains(guid))
			{						
				GetSourceManager(guid).Pause= pause;
			}
		}
		/// <summary>
		/// Checks source transfers first, then destination transfers, and throws if the GUID is in
		/// neither table.
		/// </summary>
		public void CancelTransfer(string guid)
		{
			ITransferManager tm= null;

			if (mCurrentSourceTransfers.Contains(guid))
			{
				tm= (SourceTransferManager) GetSourceManager(guid);
			}
			else if (mCurrentDestinationTransfers.Contains(guid))
			{
				tm= (DestinationTransferManager) mCurrentDestinationTransfers[guid];  
			}

			if (tm == null)
			{
				throw new Exception("Transfer not found");
			}

			tm.CancelTransfer();
		}

		/// <summary>
		/// A null lease keeps the remoted singleton alive for the life of the application domain.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		public void RegisterTransferListener(ITransferListener listener)
		{
			// Attaches the listener to whichever table holds its GUID; if neither does, nothing
			// happens.
			if (mCurrentSourceTransfers.Contains(listener.TransferGuid))
			{ 
				GetSourceManager(listener.TransferGuid).Listener= listener;
			}
			else if (mCurrentDestinationTransfers.Contains(listener.TransferGuid))
			{
				((DestinationTransferManager) mCurrentDestinationTransfers[listener.TransferGuid]).Listener= listener;
			}
		}
		#endregion

		/// <summary>
		/// Returns null for a null, empty or unknown GUID, and also when the stored value is not a
		/// SourceTransferManager.
		/// </summary>
		protected SourceTransferManager GetSourceManager(string guid)
		{
			try
			{
				if (guid == null || guid.Length == 0)
					return null;

				if (mCurrentSourceTransfers.Contains(guid))
				{						
					return mCurrentSourceTransfers[guid] as SourceTransferManager;
				}  
			}
			catch (Exception e)
			{
				mLogger.LogException(e);
			}

			return null;
		}

		/// <summary>
		/// sometimes we need this, however we want to lessen lookup times
		/// </summary>
		/// <param name="guid"></param>
		/// <returns></returns>
		protected DestinationTransferManager GetDestinationManager(string guid)
		{
			try
			{
				if (guid == null || guid.Length == 0)
					return null;

				if (mCurrentDestinationTransfers.Contains(guid))
				{						
					return mCurrentDestinationTransfers[guid] as DestinationTransferManager;
				}  
			}
			catch (Exception e)
			{
				mLogger.LogException(e);
			}

			return null;
		}

		/// <summary>
		/// An unknown GUID makes GetSourceManager return null, so the call throws; the exception is
		/// only logged.
		/// </summary>
		public void RegisterCompleteListener(string guid, ITransferCompletedListener listener)
		{
			try
			{				
				GetSourceManager(guid).RegisterTransferCompletedListener(listener);				
			}
			catch (Exception e)
			{
				mLogger.LogException(e);				
			}
		}

		#region Get Data methods 

		/// <summary>
		/// isSource picks the table to search. A missing manager gives NotFound and leaves info
		/// unchanged. Any exception gives Failed.
		/// </summary>
		public TransferStatus GetTransferStatus(string guid, bool isSource, ref StatusArgs info)
		{
			try
			{
				ITransferManager tm;

				if (isSource)
				{
					tm= GetSourceManager(guid);
				}
				else
				{
					tm= GetDestinationManager(guid);
				}

				if (tm == null)
				{
					return TransferStatus.NotFound;
				}

				info= tm.StatusArgs;
				return tm.CurrentStatus;
			}
			catch (Exception e)
			{
				mLogger.LogException(e);				
				return TransferStatus.Failed;
			}
		}
		#endregion
	}
}
