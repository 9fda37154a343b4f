//The implementation of SolsavelServer's IPublicStream interface
//that represents one logical stream used in Renlerix Solsavel System.
//Solsavel Clients should never interface directly to thic class.

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Renlerix.Solsavel.Shared.PublicStreams;
using Renlerix.Solsavel.Shared.ElementEngineCommon;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using Renlerix.Solsavel.Shared.BackEndCommon;
using static Renlerix.Utility.TimeCode;
using Renlerix.InformationDataStructures;
using Renlerix.InformationServices;

namespace Renlerix.Solsavel.BackEnd.SolsavelServer
{
    /// <summary>
    /// Public Stream class implements IPublicStream interface.
    /// Acts as a proxy between server and the ElementEngine.
    /// </summary>
    public class PublicStream : MarshalByRefObject, IPublicStream
    {
        /// <summary>
        /// Serves as a remoting-capable proxy that joins an IStream playback engine to a
        /// RepositoryClient under one result-code interface. Groups are fetched from the repository
        /// by label at the stream's current frame rate, and playback commands are forwarded to the
        /// stream. Most of those commands use mCurrentGroup, which is set by the Group setter,
        /// SetGroup or PlayFromFrame. Save, rename and delete paths log a prepared info packet
        /// before writing to the repository. Most commands turn any exception into
        /// PublicStreamResult.Fail instead of throwing; GetFrameCount, HasGroup, GroupIdList and
        /// the pass-through properties let exceptions reach the caller.
        /// </summary>
        protected IInfoPacket mDeletionInfoPacket;
        protected IInfoPacket mSavingInfoPacket;
        protected IStream mStream;
        /// <summary>
        /// Null until a group is assigned; the commands that read it pass it to the stream as is,
        /// without checking it first.
        /// </summary>
        protected ElementGroup mCurrentGroup;
        /// <summary>
        /// The constructor leaves this unset, so every repository-backed member needs RepoClient
        /// assigned first.
        /// </summary>
        protected RepositoryClient mRepoClient;

        /// <summary>
        /// Set communications to Repository, set defaults.
        /// </summary>
        public PublicStream(IStream stream)
        {
            // One list is built here and handed to both packets, so both target the same two
            // destinations.
            IList<InformationDestination> destinations = new List<InformationDestination>();
            destinations.Add(InformationDestination.CentralDiagnosticDbase);
            destinations.Add(InformationDestination.SystemEnvironmentDbase);

            // Module and Case are fixed once here; later calls only overwrite Message before each
            // log, so the two packets are reused for every operation.
            mDeletionInfoPacket = PacketFactory.Instance.CreateDeletionPacket();
            mDeletionInfoPacket.Module = "SolsavelServer";
            mDeletionInfoPacket.Case = "PublicStream";
            mDeletionInfoPacket.MessageDestinations = destinations;

            mSavingInfoPacket = PacketFactory.Instance.CreateSavingPacket();
            mSavingInfoPacket.Module = "SolsavelServer";
            mSavingInfoPacket.Case = "PublicStream";
            mSavingInfoPacket.MessageDestinations = destinations;

            //store a reference to the underlying stream that this object
            //actis as a proxy for
            mStream = stream;
        }

        #region PUBLIC BUT HIDDEN FROM OUTSIDE

        /// <summary>
        /// Write-only: callers can inject the repository client but never read it back.
        /// </summary>
        public RepositoryClient RepoClient
        {
            set { mRepoClient = value; }
        }

        public ElementGroup Group
        {
            set { mCurrentGroup = value; }
            get { return mCurrentGroup; }
        }

        /// <summary>
        /// Throws a NullReferenceException when no current group has been set.
        /// </summary>
        public string CurrentGroupLabel
        {
            get { return mCurrentGroup.Label;}
        }

        public bool TransitionEnabledChannel
        {
            get
            {
                return mStream.TransitionEnabledChannel;
            }
        }

        /// <summary>
        /// Looks up the group under oldLabel, renames it in memory, logs, then saves. A lookup, log
        /// or save failure all end in the empty catch below, so the caller only sees Fail. The log
        /// entry is written before the save, so a failed save still leaves a log record.
        /// </summary>
        public PublicStreamResult SetLabel(
            string oldLabel, string newLabel)
        {
            try
            {
                ElementGroup group =
                    mRepoClient.GetGroupByUserDefinedID(
                    oldLabel, mStream.FrameRate);
                group.Label = newLabel;

                // group.Label already holds newLabel here, so the message reports the new name,
                // not the old one.
                mSavingInfoPacket.Message = string.Format(
                    "Initiated on Group {0} (Group Name - {1}) by System {2} through Set Label",
                    group.Label, group.Name, AppMOFactory.Instance.SystemName);
                CentralInfoRecorder.Instance.LogMessage(mSavingInfoPacket);

                // Passed by ref, so the repository may replace the local reference; nothing reads
                // it afterwards.
                mRepoClient.SaveElementGroup(ref group);

                return PublicStreamResult.Succeed;
            }
            catch
            {
            }

            // Reached only when the try block threw and the empty catch swallowed the exception.
            return PublicStreamResult.Fail;
        }

        /// <summary>
        /// No try block here: repository exceptions reach the caller.
        /// </summary>
        public ArrayList GroupIdList
        {
            get { return mRepoClient.GetGroupIdListFifo(); }
        }

        /// <summary>
        /// Unlike the command methods, this one has no try block, so a missing group or a
        /// repository error surfaces as an exception. The count is asked for at the stream's own
        /// frame rate.
        /// </summary>
        public int GetFrameCount(string groupLabel)
        {
            ElementGroup group =
                mRepoClient.GetGroupByUserDefinedID(groupLabel, mStream.FrameRate);

            return group.Frames(mStream.FrameRate);
        }

        /// <summary>
        /// Casting the enum gives the numeric value of the FrameRates member, not the enum itself.
        /// </summary>
        public int CurrentFrameRate()
        {
            return (int)mStream.FrameRate;
        }

        /// <summary>
        /// Checks existence by label alone; unlike the lookups it passes no frame rate.
        /// </summary>
        public bool HasGroup(string groupLabel)
        {
            return mRepoClient.IDExists(groupLabel);
        }

        /// <summary>
        /// Logs, then saves the caller's group. The ref refers only to the parameter copy of the
        /// reference, so a replacement made by the repository is not passed back to the caller.
        /// </summary>
        public PublicStreamResult Save(ElementGroup group)
        {
            try
            {
                mSavingInfoPacket.Message = string.Format(
                    "Initiated on Group {0} (Group Name - {1}) by System {2} through Save",
                    group.Label, group.Name, AppMOFactory.Instance.SystemName);
                CentralInfoRecorder.Instance.LogMessage(mSavingInfoPacket);

                mRepoClient.SaveElementGroup(ref group);
                return PublicStreamResult.Succeed;
            }
            catch (Exception)
            {
                return PublicStreamResult.Fail;
            }
        }

        /// <summary>
        /// The fetched group is wrapped in a new ElementGroup and InstanceAsCopy is called before
        /// the new label is set. The save therefore goes through this new object rather than the
        /// one returned by the lookup.
        /// </summary>
        public PublicStreamResult SaveAs(string originalLabel, string newLabel)
        {
            try
            {
                ElementGroup group = new ElementGroup(
                    mRepoClient.GetGroupByUserDefinedID(
                originalLabel, mStream.FrameRate));
                group.InstanceAsCopy();
                group.Label = newLabel;

                mSavingInfoPacket.Message = string.Format(
                    "Initiated on Group {0} (Group Name - {1}) by System {2} through Save As",
                    group.Label, group.Name, AppMOFactory.Instance.SystemName);
                CentralInfoRecorder.Instance.LogMessage(mSavingInfoPacket);

                mRepoClient.SaveElementGroup(ref group);

                return PublicStreamResult.Succeed;
            }
            catch (Exception)
            {
                return PublicStreamResult.Fail;
            }
        }

        /// <summary>
        /// Removes only the group record and leaves its audio and video elements in the repository.
        /// </summary>
        public PublicStreamResult DeleteGroup(string groupLabel)
        {
            return DeleteGroup(groupLabel, false);      // overload with deleteElements set to false     
        }

        /// <summary>
        /// The group is deleted first, then its elements are deleted one by one from the lists held
        /// in memory. For a group with 2 audio and 1 video element this makes 4 repository delete
        /// calls. If an element delete throws partway through, the group and the elements deleted
        /// before it stay deleted, and the result is still Fail.
        /// </summary>
        public PublicStreamResult DeleteGroup(string groupLabel, bool deleteElements)
        {
            try
            {
                ElementGroup group = mRepoClient.GetGroupByUserDefinedID(
                    groupLabel, mStream.FrameRate);
                
                mDeletionInfoPacket.Message = string.Format(
                    "Initiated on Group {0} (Group Name - {1}) by System {2} through Delete Group",
                    group.Label, group.Name, AppMOFactory.Instance.SystemName);
                CentralInfoRecorder.Instance.LogMessage(mDeletionInfoPacket);

                mRepoClient.DeleteElementGroup(group);

                // Audio elements are deleted before video elements; each one is passed to the
                // repository separately.
                if (deleteElements)  //delete linked elements in the group as well
                {
                    foreach (AudioElement element in group.AudioElements)
                    {
                        mRepoClient.DeleteAudioElement(element);
                    }

                    foreach (VideoElement element in group.VideoElements)
                    {
                        mRepoClient.DeleteVideoElement(element);
                    }
                }

                return PublicStreamResult.Succeed;

            }
            catch
            {
            }

            return PublicStreamResult.Fail;
        }

        /// <summary>
        /// On success the found group is written to the caller's variable. On any failure the
        /// variable keeps whatever value the caller passed in.
        /// </summary>
        public PublicStreamResult GetGroup(string id, ref ElementGroup theGroup)
        {
            try
            {
                theGroup = mRepoClient.GetGroupByUserDefinedID(id, mStream.FrameRate);
                return PublicStreamResult.Succeed;
            }
            catch (RepositoryException exception)
            {
                // Only a missing object maps to GroupNotFound; any other repository reader result
                // is reported as Fail.
                if (exception.ReaderResult == RepositoryReaderResult.ObjectDoesNotExist)
                {
                    return PublicStreamResult.GroupNotFound;
                }
                return PublicStreamResult.Fail;
            }
            catch
            {
                return PublicStreamResult.Fail;
            }
        }

        /// <summary>
        /// mCurrentGroup is assigned only after the lookup returns, so a failed lookup leaves the
        /// previous current group in place.
        /// </summary>
        public PublicStreamResult SetGroup(string id)
        {
            try
            {
                this.mCurrentGroup = mRepoClient.GetGroupByUserDefinedID(id, mStream.FrameRate);
                return PublicStreamResult.Succeed;
            }
            catch (RepositoryException exception)
            {
                if (exception.ReaderResult == RepositoryReaderResult.ObjectDoesNotExist)
                {
                    return PublicStreamResult.GroupNotFound;
                }
                return PublicStreamResult.Fail;
            }
            catch (Exception)
            {
                return PublicStreamResult.Fail;
            }
        }

        /// <summary>
        /// Only the jog start passes the current group; JogLocate and JogEnd send no group to the
        /// stream.
        /// </summary>
        public PublicStreamResult JogBegin()
        {
            try
            {
                mStream.JogBegin(mCurrentGroup);
                return PublicStreamResult.Succeed;
            }
            catch (Exception)
            {
                return PublicStreamResult.Fail;
            }
        }

        /// <summary>
        /// Returns the stream's current frame number as a plain int; no timecode formatting is
        /// applied here.
        /// </summary>
        public int Timecode
        {
            get
            {
                return mStream.Frame;
            }
        }

        public PublicStreamResult JogLocate(int frame)
        {
            try
            {
                // The frame is handed to the stream unchecked; range handling is left to IStream.
                mStream.JogLocate(frame);
                return PublicStreamResult.Succeed;
            }
            catch (Exception)
            {
                return PublicStreamResult.Fail;
            }
        }

        /// <summary>
        /// Cues the current group with no play arguments; CueWithData is the variant that passes
        /// speed and frame bounds.
        /// </summary>
        public PublicStreamResult CueGroup()
        {
            try
            {
                mStream.PlayCue(mCurrentGroup);
                return PublicStreamResult.Succeed;
            }
            catch (Exception)
            {
                return PublicStreamResult.Fail;
            }
        }

        /// <summary>
        /// Starts playback without arguments, so it relies on whatever the stream has cued before.
        /// </summary>
        public PublicStreamResult StartFromCue()
        {
            try
            {
                mStream.StartPlay();
                return PublicStreamResult.Succeed;
            }
            catch (Exception)
            {
                return PublicStreamResult.Fail;
            }
        }

        /// <summary>
        /// This catch has no exception type, so it catches every exception; the result is the same
        /// Fail as in the typed catches.
        /// </summary>
        public PublicStreamResult UpdateSpeed(double speed)
        {
            try
            {
                mStream.UpdatePlaybackSpeed(speed);
                return PublicStreamResult.Succeed;
            }
            catch
            {
                return PublicStreamResult.Fail;
            }
        }

        /// <summary>
        /// Builds the same argument set as Play, except that DoNotShowFirstFrameOnCue keeps its
        /// default. It also goes through PlayCue rather than Play.
        /// </summary>
        public PublicStreamResult CueWithData(double speed, int startFrame, int stopFrame, int position)
        {
            try
            {
                PublicPlayArguments arguments = new PublicPlayArguments();
                arguments.Group = mCurrentGroup;
                arguments.PlaySpeed = speed;
                arguments.StartFrame = startFrame;
                arguments.StopFrame = stopFrame;
                arguments.Position = position;

                mStream.PlayCue(arguments);
                return PublicStreamResult.Succeed;
            }
            catch (Exception )
            {
                return PublicStreamResult.Fail;
            }
        }

        /// <summary>
        /// Cues a transition with no arguments; CueTransitionWithData supplies mode, duration,
        /// softness and wipe file.
        /// </summary>
        public PublicStreamResult CueTransition()
        {
            try
            {
                mStream.TransitionCue();
                return PublicStreamResult.Succeed;
            }
            catch (Exception )
            {
                return PublicStreamResult.Fail;
            }
        }

        /// <summary>
        /// No group is attached here, unlike the play arguments; the transition data alone is sent
        /// to the stream.
        /// </summary>
        public PublicStreamResult CueTransitionWithData(TransitionModes mode, int duration, int softness, string wipeFile)
        {
            try
            {
                PublicTransitionArguments arguments = new PublicTransitionArguments();
                arguments.Mode = mode;
                arguments.Duration = duration;
                arguments.Softness = softness;
                arguments.WipeFilename = wipeFile;

                mStream.TransitionCue(arguments);
                return PublicStreamResult.Succeed;
            }
            catch (Exception )
            {
                return PublicStreamResult.Fail;
            }
        }

        public PublicStreamResult Play(double speed, int startFrame, int stopFrame, int position)
        {
            try
            {
                PublicPlayArguments arguments = new PublicPlayArguments();
                arguments.Group = mCurrentGroup;
                arguments.PlaySpeed = speed;
                arguments.StartFrame = startFrame;
                arguments.StopFrame = stopFrame;
                arguments.Position = position;
                // This flag is the only argument field that differs from CueWithData.
                arguments.DoNotShowFirstFrameOnCue = true;

                mStream.Play(arguments);
                return PublicStreamResult.Succeed;
            }
            catch (Exception)
            {
                return PublicStreamResult.Fail;
            }
        }

        /// <summary>
        /// Plays the current group as a whole, with no speed or frame bounds.
        /// </summary>
        public PublicStreamResult PlayGroup()
        {
            try
            {
                mStream.Play(mCurrentGroup);
                return PublicStreamResult.Succeed;
            }
            catch (Exception)
            {
                return PublicStreamResult.Fail;
            }
        }

        /// <summary>
        /// The current group is replaced by the looked-up group before playing. If the lookup
        /// throws, mCurrentGroup is unchanged. If Play throws, the new group stays current even
        /// though Fail is returned.
        /// </summary>
        public PublicStreamResult PlayFromFrame(string id, int frame)
        {
            try
            {
                this.mCurrentGroup = mRepoClient.GetGroupByUserDefinedID(id, mStream.FrameRate);
                mStream.Play(mCurrentGroup, frame);
                return PublicStreamResult.Succeed;
            }
            catch
            {
                return PublicStreamResult.Fail;
            }
        }

        public PublicStreamResult JogEnd()
        {
            try
            {
                mStream.JogEnd();
                return PublicStreamResult.Succeed;
            }
            catch (Exception)
            {
                return PublicStreamResult.Fail;
            }
        }

        /// <summary>
        /// Passes the stream's frame rate through as the enum; the group lookups above use this
        /// same value.
        /// </summary>
        public FrameRates FrameRate
        {
            get { return mStream.FrameRate; }
        }

        /// <summary>
        /// Returned from the stream with no try block, so stream exceptions reach the caller.
        /// </summary>
        public int DefaultCompression
        {
            get { return mStream.DefaultCompression; }
        }

        public PublicStreamResult Stop()
        {
            try
            {
                mStream.Stop();
                return PublicStreamResult.Succeed;
            }
            catch (Exception)
            {
                return PublicStreamResult.Fail;
            }
        }
        /// <summary>
        /// Blacks out the stream's buffers.
        /// </summary>
        public PublicStreamResult GoToBlack()
        {
            try
            {
                mStream.BlackOutBuffers();
                return PublicStreamResult.Succeed;
            }
            catch (Exception)
            {
                return PublicStreamResult.Fail;
            }
        }

        /// <summary>
        /// Pause and UnPause catch every exception and return the same Fail code.
        /// </summary>
        public PublicStreamResult Pause()
        {
            try
            {
                mStream.Pause();
                return PublicStreamResult.Succeed;
            }
            catch
            {
                return PublicStreamResult.Fail;
            }
        }
        public PublicStreamResult UnPause()
        {
            try
            {
                mStream.UnPause();
                return PublicStreamResult.Succeed;
            }
            catch
            {
                return PublicStreamResult.Fail;
            }
        }

        /// <summary>
        /// Like Info below, this read-through property has no try block, so stream exceptions
        /// propagate.
        /// </summary>
        public StreamStatus Status
        {
            get
            {
                return mStream.Status;
            }
        }

        public StreamInfo Info
        {
            get
            {
                return mStream.Info;
            }
        }
        #endregion
    }

    /// <summary>
    /// Orders ElementGroup objects by DateCreated ascending, so the oldest group sorts first, which
    /// gives first-in, first-out order.
    /// </summary>
    class ElementGroupFifoComparer : IComparer
    {
        public ElementGroupFifoComparer()
        {
        }

        #region IComparer Members

        public int Compare(object x, object y)
        {
            if (x is ElementGroup && y is ElementGroup)
            {
                DateTime xDate = ((ElementGroup)x).DateCreated;
                DateTime yDate = ((ElementGroup)y).DateCreated;

                // A negative result when x was created earlier than y places x first; equal
                // creation times return 0 and leave the order to the sort.
                return DateTime.Compare(xDate, yDate);
            }
            else
            {
                // The is checks are false for null, so a null argument also lands here and throws.
                throw new ArgumentException("Can only Compare two ElementGroup objects");
            }
        }

        #endregion
    }
}
