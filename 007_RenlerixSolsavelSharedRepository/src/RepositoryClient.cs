using System;
using System.Collections;
using System.Windows.Forms;
using Renlerix.Utility;
using static Renlerix.Utility.TimeCode;

namespace Renlerix.Solsavel.Shared.RepositoryCommon
{
	/// <summary>
	/// Wraps repository reader and writer calls. Failure results are turned into
	/// RepositoryException, and the in-use and bulk delete checks report to a window when one is
	/// given.
	/// </summary>
	public class RepositoryClient
	{
		/// <summary>
		/// Used to determaine if should use Remoting Object.
		/// </summary>
		protected bool mLocal;
		/// <summary>
		/// Used to create Remoting objects.
		/// </summary>
		protected RemotingRepositoryObjectFactory mRemoteObjectFactory;
		protected ILogger mLogger = new EmptyLogger();
		    
		/// <summary>
		/// RepositoryClient constructor.
		/// </summary>
		/// <param name="theFactory">RepositoryObjectFactory to use for local reader and writer.</param>
		/// <param name="isLocal">True if the client is local, false is remote.</param>
		public RepositoryClient(RemotingRepositoryObjectFactory theFactory, bool isLocal)
		{
			mRemoteObjectFactory = theFactory;
			mLocal = isLocal;
		}

		/// <summary>
		/// RepositoryClient logger.
		/// </summary>
		public ILogger Logger
		{
			get { return mLogger; }
			set { mLogger = value; }
		}
		/// <summary>
		/// Returns true if localhost.
		/// </summary>
		public bool Local
		{
			get{return mLocal;}
		}

		/// <summary>
		/// The Remote object factory connection to use.
		/// </summary>
		public RemotingRepositoryObjectFactory RemoteObjectFactory
		{
			get{return mRemoteObjectFactory;}
			set{mRemoteObjectFactory=value;}
		}
		/// <summary>
		/// Returns null when no factory is set.
		/// </summary>
		protected IRepositoryMonitor Monitor
		{
			get
			{
				if (mRemoteObjectFactory != null)
					return mRemoteObjectFactory.GetRepositoryMonitor();
				else
					return null;
			}
		}

		/// <summary>
		/// Generates a RepositoryException from a result if failed.
		/// </summary>
		/// <param name="result">Result to test for failure.</param>
		protected void GetReaderResult(RepositoryReaderResult result)
		{
			// Any result other than Success throws, carrying the result code.
			if (result != RepositoryReaderResult.Success)
				throw new RepositoryException(result);
		}
		/// <summary>
		/// Generates a RepositoryException from a result if failed.
		/// </summary>
		/// <param name="result">Result to test for failure.</param>
		protected void GetWriterResult(RepositoryWriterResult result)
		{
			if (result != RepositoryWriterResult.Success)
				throw new RepositoryException(result);
		}

		/// <summary>
		/// Determines if a group User Defined ID exists.
		/// </summary>
		/// <param name="theUserDefinedID">User Defined ID of the group to find.</param>
		/// <returns>True if exists, false if not or if it failed.</returns>
		public bool IDExists(string theUserDefinedID)
		{
			try
			{
				// The frame rate is fixed at 29.97 drop-frame because only the group's existence
				// matters here.
				ElementGroup grp = GetGroupByUserDefinedID(theUserDefinedID, FrameRates.FRAME_29_97df );

				return (grp != null);
			}
			catch(RepositoryException e)
			{
				if (e.ReaderResult == RepositoryReaderResult.NotFound)
					return false;
			}

			return false;
		}

		public void IsIDValid(string theUserDefinedID)
		{
			 
			// A null id throws NullReferenceException here, not the message below. An empty string
			// fails with the "cannot be Null" text.
			bool isValid = (theUserDefinedID.Length != 0);
			if (!isValid)
			{
				throw new Exception("Group id cannot be Null, please choose another id");
			}
			// IDExists also returns false when the lookup fails with an exception, so a failed
			// lookup lets the id pass as unused.
			isValid = !IDExists(theUserDefinedID); 
			if (!isValid)
			{
				throw new Exception("Group id already exists, please choose another id");
			}
		}

		public ArrayList GetGroupIdListFifo( )
		{
			try
			{
				ArrayList ids=new ArrayList();

				IRepositoryReader reader = mRemoteObjectFactory.GetRepositoryReader();

				RepositoryReaderResult result = reader.GetGroupIdListFifo(ref ids);
				GetReaderResult(result);
				return ids;
			}
			catch(Exception e)
			{
				throw e;
			}

		}

		/// <summary>
		/// Returns an ElementGroup based on the User Defined ID.
		/// </summary>
		/// <param name="theUserDefinedID">User Defined ID to get.</param>
		/// <returns>ElementGroup.</returns>
		public ElementGroup GetGroupByUserDefinedID(string theUserDefinedID, FrameRates frameRate)
		{
			try
			{
				ElementGroup grp = new ElementGroup();

				IRepositoryReader reader = mRemoteObjectFactory.GetRepositoryReader();

				RepositoryReaderResult result = reader.GetGroupByUserDefinedID(ref grp, theUserDefinedID, frameRate);
				// The reader's out value is returned only on Success; any other result throws
				// RepositoryException from GetReaderResult.
				GetReaderResult(result);
				return grp;
			}
			catch(RepositoryException e)
			{
				throw e;
			}
			catch(Exception e)
			{
				throw new RepositoryException(e.Message);
			}
		}

		public ArrayList GetDetailsForGroups(ArrayList theGroups, IWin32Window win, FrameRates frameRate)
		{
			ArrayList allGroups = new ArrayList();
			foreach (ElementGroup group in theGroups)
			{
				ElementGroup grp;
				try
				{
					// The group is copied before details are filled in, so the caller's theGroups
					// entries are not changed by the ref call.
					grp = new ElementGroup(group);
					GetGroupDetails(ref grp, frameRate);
					allGroups.Add(grp);
				}
				catch (Exception e)
				{
					if (win != null)
						System.Windows.Forms.MessageBox.Show (win,
							string.Format("Could not retrieve details about group {0}.", group.Name));
					mLogger.LogException(e);
				}
			}
			return allGroups;

		}

		/// <summary>
		/// Gets an ElementGroup's details and all of its elements
		/// </summary>
		/// <param name="theGroup">The preallocated ElementGroup to get all of the values for.</param>
		public void GetGroupDetails(ref ElementGroup theGroup, FrameRates frameRate)
		{
			try
			{
				IRepositoryReader reader = mRemoteObjectFactory.GetRepositoryReader();

				RepositoryReaderResult result = reader.GetGroupDetails(ref theGroup, frameRate);
				GetReaderResult(result);
			}
			catch(RepositoryException e)
			{
				throw e;
			}
			catch(Exception e)
			{
				throw new RepositoryException(e.Message);
			}
		}
		public int GetNumGroupsForAudio( AudioElement element)
		{
			try
			{
				int num = 0;
				
				IRepositoryReader reader = mRemoteObjectFactory.GetRepositoryReader();

				RepositoryReaderResult result = reader.GetNumGroupsForAudio(element, ref num);
				GetReaderResult(result);
				return num;
			}
			catch(RepositoryException e)
			{
				throw e;
			}
			catch(Exception e)
			{
				throw new RepositoryException(e.Message);
			}
		}
		public int GetNumGroupsForVideo(VideoElement element)
		{
			try
			{
				int num = 0;
				
				IRepositoryReader reader = mRemoteObjectFactory.GetRepositoryReader();

				RepositoryReaderResult result = reader.GetNumGroupsForVideo(element, ref num);
				GetReaderResult(result);
				return num;
			}
			catch(RepositoryException e)
			{
				throw e;
			}
			catch(Exception e)
			{
				throw new RepositoryException(e.Message);
			}
		}

		/// <summary>
		/// Retrieves all Video Elements
		/// </summary>
		/// <returns>An ArrayList of Video Elements</returns>
		public ArrayList GetVideoElements()
		{
			try
			{
				IRepositoryReader reader = mRemoteObjectFactory.GetRepositoryReader();
				ArrayList elements = new ArrayList();

				RepositoryReaderResult result = reader.GetVideoElements(ref elements);

				GetReaderResult(result);
			
				return elements;
			}
			catch(RepositoryException e)
			{
				throw e;
			}
			catch(Exception e)
			{
				throw new RepositoryException(e.Message);
			}

		}

		/// <summary>
		/// Returns a VideoElement for a Guid.
		/// </summary>
		/// <param name="theGuid">The Guid of the VideoElement to return.</param>
		/// <returns>VideoElement for the Guid.</returns>
		public VideoElement GetVideoElementByGuid(string theGuid)
		{
			try
			{
				VideoElement element = new VideoElement();

				IRepositoryReader reader = mRemoteObjectFactory.GetRepositoryReader();

				RepositoryReaderResult result = reader.GetVideoElementByGuid(ref element, theGuid);
				GetReaderResult(result);
				return element;
			}
			catch(RepositoryException e)
			{
				throw e;
			}
			catch(Exception e)
			{
				throw new RepositoryException(e.Message);
			}
		}

		/// <summary>
		/// Returns all the ElementGroups in the repository with Details
		/// </summary>
		/// <returns>ArrayList of ElementGroups</returns>
		public ArrayList GetElementGroupsWithDetails(FrameRates frameRate)
		{
			return GetElementGroups(true, frameRate);
		}

		/// <summary>
		/// Returns all the ElementGroups in the repository without Details
		/// </summary>
		/// <returns>ArrayList of ElementGroups</returns>
		public ArrayList GetElementGroupsBasic(FrameRates frameRate)
		{
			return GetElementGroups(false, frameRate);
		}

		/// <summary>
		/// Returns all ElementGroups.
		/// </summary>
		/// <param name="getDetails">True to get details, false for basic.</param>
		/// <returns>An ArrayList of ElementGroups</returns>
		protected ArrayList GetElementGroups(bool getDetails, FrameRates frameRate)
		{
			try
			{
				IRepositoryReader reader = mRemoteObjectFactory.GetRepositoryReader();
				ArrayList groups = new ArrayList();

				RepositoryReaderResult result = reader.GetElementGroups(ref groups, getDetails, frameRate);

				GetReaderResult(result);
			
				return groups;
			}
			catch(RepositoryException e)
			{
				throw e;
			}
			catch(Exception e)
			{
				// Unlike the other readers, this wrap keeps the original exception as the inner
				// exception.
				throw new RepositoryException(e.Message, e);
			}
		}

		/// <summary>
		/// Retrieves all Audio Elements
		/// </summary>
		/// <returns>An ArrayList of Audio Elements</returns>
		public ArrayList GetAudioElements()
		{
			try
			{
				IRepositoryReader reader = mRemoteObjectFactory.GetRepositoryReader();
				ArrayList elements = new ArrayList();

				RepositoryReaderResult result = reader.GetAudioElements(ref elements);

				GetReaderResult(result);
			
				return elements;
			}
			catch(RepositoryException e)
			{
				throw e;
			}
			catch(Exception e)
			{
				throw new RepositoryException(e.Message);
			}
		}

		/// <summary>
		/// Returns a group for a Guid.
		/// </summary>
		/// <param name="theGuid">The Guid of the group to return.</param>
		/// <returns>ElementGroup for the Guid.</returns>
		public ElementGroup GetGroupByGuid(string theGuid, FrameRates frameRate)
		{
			try
			{
				ElementGroup group = new ElementGroup();

				IRepositoryReader reader = mRemoteObjectFactory.GetRepositoryReader();

				RepositoryReaderResult result = reader.GetGroupByGuid(ref group, theGuid, frameRate);
				GetReaderResult(result);
				return group;
			}
			catch(RepositoryException e)
			{
				throw e;
			}
			catch(Exception e)
			{
				throw new RepositoryException(e.Message);
			}
		}

		/// <summary>
		/// Returns an AudioElement for a Guid.
		/// </summary>
		/// <param name="theGuid">The Guid of the AudioElement to return.</param>
		/// <returns>AudioElement for the Guid.</returns>
		public AudioElement GetAudioElementByGuid(string theGuid)
		{
			try
			{
				AudioElement element = new AudioElement();

				IRepositoryReader reader = mRemoteObjectFactory.GetRepositoryReader();

				RepositoryReaderResult result = reader.GetAudioElementByGuid(ref element, theGuid);
				GetReaderResult(result);
				return element;
			}
			catch(RepositoryException e)
			{
				throw e;
			}
			catch(Exception e)
			{
				throw new RepositoryException(e.Message);
			}
		}

		/// <summary>
		/// Checks whether a group is in use or not
		/// </summary>
		/// <param name="theGroup">The group to check.</param>
		/// <param name="win">Parent window for messages, or null to not display messages.</param>
		/// <param name="displayInternalMessageBoxes">Specifies if we should display message boxes.</param>
		/// <returns>A RepositoryReaderResult FileInUse or NotFound in error</returns>
		public RepositoryReaderResult IsGroupInUse(ElementGroup theGroup, IWin32Window win, bool displayInternalMessageBoxes)
		{
			// A null group counts as not in use instead of raising an error.
			if (theGroup==null)
			{
				return RepositoryReaderResult.FileNotInUse;
			}
			else
			{
				try
				{
					RepositoryReaderResult result = RepositoryReaderResult.FileNotInUse;
					IRepositoryReader reader = mRemoteObjectFactory.GetRepositoryReader();

					if (theGroup.NumVideoElements > 0)
					{
						// The video result is kept only if it is FileInUse; otherwise the audio
						// check below replaces it when the group has audio elements. This means a
						// video NotFound can be lost.
						result = IsVideoElementsInUse(theGroup.VideoElements, win, displayInternalMessageBoxes);
						if (result == RepositoryReaderResult.FileInUse)
						{
							return result;
						}
					}

					if (theGroup.NumAudioElements > 0)
					{
						result = IsAudioElementsInUse(theGroup.AudioElements, win, displayInternalMessageBoxes);
						if (result == RepositoryReaderResult.FileInUse)
						{
							return result;
						}
					}
					// Returns FileNotInUse when the group has no video or audio elements.
					return result;
				}
				catch (Exception e)
				{
					mLogger.LogException(e);
					return RepositoryReaderResult.UnknownError;
				}
			}
		}

		public RepositoryReaderResult IsGroupsInUse(ArrayList theElements, IWin32Window win)
		{

			if (theElements==null)
			{
				return RepositoryReaderResult.FileNotInUse;
			}
			else
			{	
				try
				{
					RepositoryReaderResult result = RepositoryReaderResult.FileNotInUse;

					IRepositoryReader reader = mRemoteObjectFactory.GetRepositoryReader();
	
					// The groups are checked in order, and the first one with an element in use
					// ends the scan. A null list returns FileNotInUse, and an empty list also
					// returns FileNotInUse.
					foreach (ElementGroup group in theElements)
					{
						if (group.NumVideoElements > 0)
						{
							// This overload always passes true for displayInternalMessageBoxes, so
							// an element in use returns FileInUse at once and shows a dialog when
							// win is set.
							result = IsVideoElementsInUse(group.VideoElements, win);
							if (result == RepositoryReaderResult.FileInUse)
							{
								return result;
							}
						}

						if (group.NumAudioElements > 0)
						{
							result = IsAudioElementsInUse(group.AudioElements, win);
							if (result == RepositoryReaderResult.FileInUse)
							{
								return result;
							}
						}
					}

					return result;
				}
				catch (Exception e)
				{
					mLogger.LogException(e);
					return RepositoryReaderResult.UnknownError;
				}
			}
		}

		/// <summary>
		/// Checks whether one or more video elements are in use or not
		/// </summary>
		/// <param name="theElements">An ArrayList of VideoElements.</param>
		/// <param name="win">Parent window for messages, or null to not display messages.</param>
		/// <returns>A RepositoryReaderResult FileInUse or NotFound in error</returns>
		public RepositoryReaderResult IsVideoElementsInUse(ArrayList theElements, IWin32Window win)
		{
			return IsVideoElementsInUse(theElements, win, true);
		}

		/// <summary>
		/// Checks whether one or more video elements are in use or not
		/// </summary>
		/// <param name="theElements">An ArrayList of VideoElements.</param>
		/// <param name="win">Parent window for messages, or null to not display messages.</param>
		/// <returns>A RepositoryReaderResult FileInUse or NotFound in error</returns>
		public RepositoryReaderResult IsVideoElementsInUse(ArrayList theElements, IWin32Window win,
			bool displayInternalMessageBoxes)
		{
			if (theElements==null)
			{
				return RepositoryReaderResult.FileNotInUse;
			}
			else
			{
				try
				{
					RepositoryReaderResult result = RepositoryReaderResult.FileNotInUse;
					IRepositoryReader reader = mRemoteObjectFactory.GetRepositoryReader();
	
					foreach (VideoElement element in theElements)
					{
						result = reader.IsVideoElementInUse(element);
						// FileInUse stops the loop and is returned. The dialog is shown only when
						// displayInternalMessageBoxes is true.
						if (result == RepositoryReaderResult.FileInUse)
						{
							if (win != null && displayInternalMessageBoxes)
								MessageBox.Show(win, string.Format("Cannot delete video element.  Video Element {0} is in use.", element.Name));
							return result;
						}
						else if (result == RepositoryReaderResult.NotFound)
						{
							if (win != null)
								MessageBox.Show(win, string.Format("The file {0} does not exist for Video Element {1}.", element.Filename, element.Name));
						}
					}

					// This is the status of the last element checked. A NotFound from an earlier
					// element is shown in a dialog but is not returned if a later element reports
					// FileNotInUse. An empty list returns FileNotInUse.
					return result;
				}
				catch (Exception e)
				{
					mLogger.LogException(e);
					return RepositoryReaderResult.UnknownError;
				}
			}
		}

		/// <summary>
		/// Checks whether one or more audio elements are in use or not
		/// </summary>
		/// <param name="theElements">An ArrayList of AudioElements.</param>
		/// <param name="win">Parent window for messages, or null to not display messages.</param>
		/// <returns>A RepositoryReaderResult FileInUse or NotFound in error</returns>
		public RepositoryReaderResult IsAudioElementsInUse(ArrayList theElements, IWin32Window win)
		{
			return IsAudioElementsInUse(theElements, win, true);
		}

		/// <summary>
		/// Checks whether one or more audio elements are in use or not
		/// </summary>
		/// <param name="theElements">An ArrayList of AudioElements.</param>
		/// <param name="win">Parent window for messages, or null to not display messages.</param>
		/// <returns>A RepositoryReaderResult FileInUse or NotFound in error</returns>
		public RepositoryReaderResult IsAudioElementsInUse(ArrayList theElements, IWin32Window win, bool displayInternalMessageBoxes)
		{
			if (theElements==null)
			{
				return RepositoryReaderResult.FileNotInUse;
			}
			else
			{
				try
				{
					RepositoryReaderResult result = RepositoryReaderResult.FileNotInUse;
					IRepositoryReader reader = mRemoteObjectFactory.GetRepositoryReader();

					foreach (AudioElement element in theElements)
					{
						result = reader.IsAudioElementInUse( element );
						// Same rule as the video check: FileInUse returns early; the dialog is
						// shown only when displayInternalMessageBoxes is true.
						if (result == RepositoryReaderResult.FileInUse)
						{
							if (win != null && displayInternalMessageBoxes)
								MessageBox.Show(win, string.Format("Cannot delete audio element.  Audio Element {0} is in use.", element.Name));
							return result;
						}
						else if (result == RepositoryReaderResult.NotFound)
						{
							if (win != null)
								MessageBox.Show(win, string.Format("The file {0} does not exist for Audio Element {1}.", element.Filename, element.Name));
						}
					}

					// This is the status of the last element checked, so an earlier NotFound can
					// be replaced by a later result. An empty list returns FileNotInUse.
					return result;
				}
				catch (Exception e)
				{
					mLogger.LogException(e);
					return RepositoryReaderResult.UnknownError;
				}
			}
		} // end IsAudioElementsInUse
		public int getElementGroupsTransactionCount()
		{
			try
			{
				int i = 0;
				IRepositoryReader reader = mRemoteObjectFactory.GetRepositoryReader();

				RepositoryReaderResult result = reader.GetElementGroupTransactionCount(ref i);
				GetReaderResult(result);
				return i;
			}
			catch(RepositoryException e)
			{
				throw e;
			}
			catch(Exception e)
			{
				throw new RepositoryException(e.Message);
			}
		}

		/// <summary>
		/// Only for creating a new element for copy to edit, not meant for original lineages!
		/// </summary>
		public void SaveCopiedElementGroup(ref ElementGroup theGroup, ElementGroup previousVersion)
		{
			try
			{
				IRepositoryWriter writer = mRemoteObjectFactory.GetRepositoryWriter();

				RepositoryWriterResult result = writer.SaveCopiedElementGroup(ref theGroup, previousVersion);
				GetWriterResult(result);
			}
			catch(RepositoryException e)
			{
				throw e;
			}
			catch(Exception e)
			{
				throw new RepositoryException(e.Message);
			}
		}

		/// <summary>
		/// Save or update the data members of an AudioElement in the repository
		/// </summary>
		/// <param name="theElement">The AudioElement to save.</param>
		public void SaveAudioElement(ref AudioElement theElement)
		{
			try
			{
				// Determine whether this is a new instance & we need to get
				//  a new ID as a result of saving the element to the repository
				bool isNew = theElement.IsPersisted;

				IRepositoryWriter writer = mRemoteObjectFactory.GetRepositoryWriter();

				RepositoryWriterResult result = writer.SaveAudioElement(ref theElement);
				GetWriterResult(result);
			}
			catch(RepositoryException e)
			{
				throw e;
			}
			catch(Exception e)
			{
				throw new RepositoryException(e.Message);
			}
		}

		public void SaveAudioElements(ArrayList theElements)
		{
			// The element is passed by ref and written back to the same slot, so the list holds
			// whatever instance the writer returns. An exception stops the loop, and earlier
			// elements stay saved.
			for (int i = 0; i < theElements.Count; i++)
			{
				AudioElement element = (AudioElement)theElements[i];
				SaveAudioElement(ref element);
				theElements[i] = element;
			}
		}

		public void SaveVideoElements(ArrayList theElements)
		{
			// Written back by index for the same reason as the audio list. The first failure stops
			// the remaining saves.
			for (int i = 0; i < theElements.Count; i++)
			{
				VideoElement element = (VideoElement)theElements[i];
				SaveVideoElement(ref element);
				theElements[i] = element;
			}
		}

		/// <summary>
		/// Save or update the data members of an VideoElement in the repository
		/// </summary>
		/// <param name="theElement">The VideoElement to save.</param>
		public void SaveVideoElement(ref VideoElement theElement)
		{
			try
			{
				// Determine whether this is a new instance & we need to get
				//  a new ID as a result of saving the element to the repository
				bool isNew = theElement.IsPersisted;

				IRepositoryWriter writer = mRemoteObjectFactory.GetRepositoryWriter();

				RepositoryWriterResult result = writer.SaveVideoElement(ref theElement);
				GetWriterResult(result);
			}
			catch(RepositoryException e)
			{
				throw e;
			}
			catch(Exception e)
			{
				throw new RepositoryException(e.Message);
			}
		}
		public void DeleteVideoElement(VideoElement theElement)
		{
			DeleteVideoElement(theElement, true);
		}

		public void DeleteVideoElement(VideoElement theElement, bool update)
		{
			try
			{
				IRepositoryWriter writer = mRemoteObjectFactory.GetRepositoryWriter();
				RepositoryWriterResult result = writer.DeleteVideoElement(theElement);
				GetWriterResult(result);
			}
			catch(RepositoryException e)
			{
				throw e;
			}
			catch(Exception e)
			{
				throw new RepositoryException(e.Message);
			}
		}

		public ArrayList DeleteVideoElements(ArrayList theElements, System.Windows.Forms.IWin32Window win)
		{
			ArrayList successfullyDeletedElements = new ArrayList();
			// A null list returns an empty result. Each failure is logged and skipped, so the
			// result holds only the elements that were deleted.
			if (theElements == null)
				return successfullyDeletedElements;
			foreach (VideoElement element in theElements)
			{
				try
				{
					DeleteVideoElement(element);
					successfullyDeletedElements.Add(element);
				}
				catch (Exception e)
				{
					if (win != null)
						System.Windows.Forms.MessageBox.Show (win,
							string.Format("Could not delete element {0}! \nThis element is in one of the groups",element.Name));
					mLogger.LogException(e);
				}
			}
			return successfullyDeletedElements;
		}

		/// <summary>
		/// Save or update the data members of an ElementGroup in the repository
		/// 
		///		This method is only safe if the ElementGroup was received
		///		by using GetGroupDetails.
		/// </summary>
		/// <param name="theGroup">The ElementGroup to save.</param>
		public void SaveElementGroup(ref ElementGroup theGroup)
		{
			try
			{
				// Determine whether this is a new instance & we need to get
				//  a new ID as a result of saving the element to the repository
				bool isNew = theGroup.IsPersisted;

				IRepositoryWriter writer = mRemoteObjectFactory.GetRepositoryWriter();

				RepositoryWriterResult result = writer.SaveElementGroup(ref theGroup);
				GetWriterResult(result);
			}
			catch(RepositoryException e)
			{
				throw e;
			}
			catch(Exception e)
			{
				throw new RepositoryException(e.Message);
			}
		}

		public void DeleteElementGroup(ElementGroup theGroup)
		{
			DeleteElementGroup(theGroup, true);
		}

		public void DeleteElementGroup(ElementGroup theGroup, bool update)
		{
			try
			{
				IRepositoryWriter writer = mRemoteObjectFactory.GetRepositoryWriter();
				RepositoryWriterResult result = writer.DeleteElementGroup(theGroup);
				GetWriterResult(result);
			}
			catch(RepositoryException e)
			{
				throw e;
			}
			catch(Exception e)
			{
				throw new RepositoryException(e.Message);
			}
		}

		public ArrayList DeleteElementGroups(ArrayList theGroups, System.Windows.Forms.IWin32Window win)
		{
			ArrayList successfullyDeletedGroups = new ArrayList();
			// Unlike the element deletes, a null theGroups throws here because there is no null
			// check.
			foreach (ElementGroup group in theGroups)
			{
				try
				{
					// The update flag is not read by DeleteElementGroup, so passing false behaves
					// the same as the one-argument overload.
					DeleteElementGroup(group, false);
					successfullyDeletedGroups.Add(group);
				}
				catch (Exception e)
				{
					if (win != null)
						System.Windows.Forms.MessageBox.Show (win,
							string.Format("Could not delete element {0}! \nThis element is in one of the groups",group.Name));
					mLogger.LogException(e);
				}
			}
			return successfullyDeletedGroups;
		}

		public void DeleteAudioElement(AudioElement theElement)
		{
			DeleteAudioElement(theElement, true);
		}

		public void DeleteAudioElement(AudioElement theElement, bool update)
		{
			try
			{
				IRepositoryWriter writer = mRemoteObjectFactory.GetRepositoryWriter();
				RepositoryWriterResult result = writer.DeleteAudioElement(theElement);
				GetWriterResult(result);
			}
			catch(RepositoryException e)
			{
				throw e;
			}
			catch(Exception e)
			{
				throw new RepositoryException(e.Message);
			}
		}
		public ArrayList DeleteAudioElements(ArrayList theElements, System.Windows.Forms.IWin32Window win)
		{
			ArrayList successfullyDeletedElements = new ArrayList();
			if (theElements == null)
				return successfullyDeletedElements;
			foreach (AudioElement element in theElements)
			{
				try
				{
					DeleteAudioElement(element);
					successfullyDeletedElements.Add(element);
				}
				catch (Exception e)
				{
					if (win != null)
						System.Windows.Forms.MessageBox.Show (win,
							string.Format("Could not delete element {0}! \nThis element is in one of the groups",element.Name));
					mLogger.LogException(e);
				}
			}
			return successfullyDeletedElements;
		}

		public ArrayList DeleteElements(ArrayList theElements, System.Windows.Forms.IWin32Window win)
		{
			ArrayList successfullyDeletedElements = new ArrayList();
			foreach (Element element in theElements)
			{
				try
				{
					// Any Element that is not an AudioElement is cast to VideoElement. An element
					// of another type fails that cast, and the failure is handled like a failed
					// delete.
					if (element is AudioElement)
						DeleteAudioElement((AudioElement)element);
					else
						DeleteVideoElement((VideoElement)element);
					successfullyDeletedElements.Add(element);
				}
				catch (Exception e)
				{
					if (win != null)
						System.Windows.Forms.MessageBox.Show (win,
							string.Format("Could not delete element {0}! \nThis element is in one of the groups",element.Name));
					mLogger.LogException(e);
				}
			}
			return successfullyDeletedElements;
		}

	}
	[Serializable]
	public class MediaTypeCollection : System.Collections.ICollection, System.Collections.IEnumerable
	{
		/// <summary>
		/// Keyed by MOID, so two MediaType instances with the same MOID count as one type.
		/// </summary>
		protected Hashtable mMediaTypes = Hashtable.Synchronized( new Hashtable() );

		public MediaTypeCollection()
		{
		}

		public MediaTypeCollection( MediaType[] mediaTypes )
		{
			// Duplicate MOIDs in the array keep the first instance; later ones are skipped.
			foreach( MediaType mt in mediaTypes )
				if( !mMediaTypes.Contains( mt.MOID ) )
					mMediaTypes.Add( mt.MOID, mt );
		}

		public MediaType[] MediaTypes
		{
			get
			{
				// The array is sized from Count before the copy. A concurrent Add in between can
				// make CopyTo throw.
				MediaType[] ret = new MediaType[ mMediaTypes.Count ];

				mMediaTypes.Values.CopyTo( ret, 0 );

				return ret;
			}
		}

		public bool Contains(MediaType type)
		{
			return mMediaTypes.Contains( type.MOID );
		}

		public void AddType(MediaType type)
		{
			// Unlike the constructor, this throws ArgumentException when the MOID is already
			// present.
			mMediaTypes.Add(type.MOID, type);
		}

		public bool SupportedGroup(ElementGroup theGroup)
		{
			return SupportedGroup(theGroup, false);
		}

		public bool SupportedGroup(ElementGroup theGroup, bool checkAll)
		{
			int supportedCount = 0;
			if (theGroup == null)
				return false;
			// With checkAll false, returns true at the first supported element; with checkAll
			// true, returns false at the first unsupported one. An empty group returns false
			// either way, because supportedCount stays 0. Example: with elements [supported,
			// unsupported], checkAll false gives true and checkAll true gives false.
			foreach(Element theElement in theGroup.Elements)
			{
				if (Contains(theElement.MediaType))
				{
					supportedCount++;
					if (!checkAll)
						return true;
				}
				else 
				{
					if (checkAll)
					{
						return false;
					}
				}
			}
			return (supportedCount > 0);
		}

		#region ICollection Members

		public bool IsSynchronized // we're synchronized, so return true.
		{
			get { return true; }
		}

		public int Count
		{
			get { return mMediaTypes.Count; }
		}

		public void CopyTo(Array array, int index)
		{
			// Copies the MediaType values, the same items the enumerator yields.
			mMediaTypes.Values.CopyTo( array, index );
		}

		public object SyncRoot
		{
			get { return null; }
		}

		#endregion

		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			return mMediaTypes.Values.GetEnumerator();
		}

		#endregion
	}
}
