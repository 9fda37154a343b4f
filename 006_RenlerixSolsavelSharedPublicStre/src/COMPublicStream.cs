/*
 * Wraps the remote public stream service in a COM-visible class whose methods return bool, int or
 * status values instead of throwing. SystemConnect resolves the server name by DNS, builds a tcp
 * remoting URL and fetches a proxy for the server's stream list. StreamConnect then takes one
 * stream from that list as the current stream, and SetCurrentGroup queues a group on it. Play,
 * PlayCue, StartPlay, Stop, the jog calls and the getters all act on that current stream. Most
 * failure paths write a message to mLastError, which GetLastError returns and which no success
 * ever clears.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Net;
using Renlerix.Solsavel.Shared.AppUtility;
using Renlerix.Solsavel.Shared.RepositoryCommon;

namespace Renlerix.Solsavel.Shared.PublicStreams
{
    [Guid("01CC6A31-A038-49d1-8572-8C42EB56D3DD")]
    public class COMPublicStream : ICOMPublicStream
    {
        /// <summary>
        /// Host name or address handed to DNS by ServerIPAddress. SystemConnect sets it before
        /// reading PublicStreamFactory, because that getter resolves this value through
        /// ServerOnline.
        /// </summary>
        private string mConnectionString;
        protected IStreamInfo[] mPublicStreams;
        protected string mLastError;
        /// <summary>
        /// Remoting proxy for the server's stream list. It stays null until a SystemConnect gets a
        /// factory, so earlier calls to GetStreamCount, GetStreamInfo or StreamConnect throw a null
        /// reference inside their try blocks and return their failure value.
        /// </summary>
        protected IPublicStreamList mList;
        /// <summary>
        /// The stream that every playback, jog and getter call acts on. StreamConnect sets it and
        /// StreamDisconnect clears it.
        /// </summary>
        protected IPublicStream mCurrentStream = null;
        /// <summary>
        /// Only SetCurrentGroup changes this and nothing resets it, so switching or dropping the
        /// stream keeps the last group ID.
        /// </summary>
        protected int mCurrentGroupID = -1; //Invalid group ID


        public COMPublicStream()
        {
        }

        /// <summary>
        /// Stores the name first, then reads PublicStreamFactory. If DNS fails, the factory is null
        /// and calling GetPublicStreamList on it throws, which lands in the catch and returns
        /// false. Activator.GetObject only builds a proxy, so reading PublicStreams is the first
        /// call that reaches the server, and an unreachable server fails here.
        /// </summary>
        public bool SystemConnect(string theConnectionString)
        {
            try
            {
                mConnectionString = theConnectionString;
                mList = PublicStreamFactory.GetPublicStreamList();
                mPublicStreams = mList.PublicStreams;
                return true;
            }
            catch (Exception e)
            {
                mLastError = "SystemConnect failed..." + e.ToString();
                return false;
            }
        }

        /// <summary>
        /// Forwards to the current stream's Group. With no current stream, the getter returns null
        /// and the setter only records the error.
        /// </summary>
        public ElementGroup ElementGroup
        {
            get
            {
                try
                {
                    
                    if (null == mCurrentStream)
                    {
                        mLastError = "GNo CurrentStream";
                        return null;
                    }
                    return mCurrentStream.Group;
                }
                catch (Exception e)
                {
                    mLastError = "GetGroup failed..."  + e.ToString();
                    return null;
                }
            }
            set
            {
                try
                {
                    if (null == mCurrentStream)
                    {
                        mLastError = "No CurrentStream";
                    }
                    else mCurrentStream.Group = value;
                }
                catch (Exception e)
                {
                    mLastError = "GetGroup failed..." + e.ToString();
                }
            }
        }

        public bool SystemDisconnect()
        {
            return false;
        }

        /// <summary>
        /// Returns 0 both for an empty list and for a failure such as calling before SystemConnect;
        /// only the GetLastError text separates the two.
        /// </summary>
        public int GetStreamCount()
        {
            try{
                return mList.NumStreams;
            }catch(Exception e){
                mLastError = "GetStreamCount failed..." + e.ToString();
                return 0;
            }
        }

        /// <summary>
        /// Reads PublicStreams from the server on each call rather than from mPublicStreams. An
        /// index outside that array throws, and the caller gets a new empty StreamInfo rather than
        /// null.
        /// </summary>
        public IStreamInfo GetStreamInfo(int theStreamIndex)
        {
            try
            {
                return mList.PublicStreams[theStreamIndex];
            }
            catch (Exception e)
            {
                mLastError = "GetStreamInfo failed..." + e.ToString();
                return new StreamInfo();
            }
        }

        /// <summary>
        /// A null lookup result overwrites the previous current stream with null, so a failed
        /// lookup also drops the old stream. An exception leaves the old stream in place, because
        /// the assignment never completes.
        /// </summary>
        public bool StreamConnect(string theStreamID)
        {
            try
            {
                mCurrentStream = mList.GetPublicStream(theStreamID);
                if (mCurrentStream == null)
                {
                    mLastError = "StreamConnect failed to get stream...";
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                mLastError = "StreamConnect failed..." + e.ToString();
                return false;
            }
        }

        /// <summary>
        /// Leaves mCurrentGroupID untouched, so after a later StreamConnect, Play passes its group
        /// check with the old ID.
        /// </summary>
        public bool StreamDisconnect()
        {
            mCurrentStream = null;
            return false;
        }
 
        /// <summary>
        /// Unknown stands both for having no current stream and for a failed remote read.
        /// </summary>
        public StreamStatus GetStreamStatus()
        {
            try
            {
                if (null == mCurrentStream)
                {
                    mLastError = "GetStreamStatus..No CurrentStream";
                    return StreamStatus.Unknown;
                }

                return mCurrentStream.Status;
            }
            catch (Exception e)
            {
                mLastError = "GetStreamStatus failed..." + e.ToString();
                return StreamStatus.Unknown;
            }

        }

        /// <summary>
        /// The ID is stored before SetGroup is called, so Play and PlayCue later pass their group
        /// check even when the server rejects the group. The integer travels as its decimal text,
        /// so 42 becomes "42". Passing -1 puts the sentinel back and makes Play report no current
        /// group.
        /// </summary>
        public bool SetCurrentGroup(int theGroupID)
        {
            try
            {
                if (mCurrentStream == null)
                {
                    mLastError = "SetCurrentGroup..No Current Stream";
                    return false;
                }
                mCurrentGroupID = theGroupID;
                
                //Queue up the group
                if (PublicStreamResult.Success != mCurrentStream.SetGroup(theGroupID.ToString()))
                {
                    mLastError = "mCurrentStream.SetGroup failed...";
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                mLastError = "SetCurrentGroup failed..." + e.ToString();
                return false;
            }
        }

        /// <summary>
        /// Checks the group before the stream, so when neither is set the error names the group.
        /// Any result other than Success, including Busy or NotValid, returns false.
        /// </summary>
        public bool Play()
        {
            try
            {
                if (mCurrentGroupID == -1) //Invalid group ID
                {
                    mLastError = "Play..No Current Group";
                    return false;
                }
                if (mCurrentStream == null)
                {
                    mLastError = "Play..No Current Stream";
                    return false;
                }

                if (PublicStreamResult.Success != mCurrentStream.PlayGroup())
                {
                    mLastError = "mCurrentStream.PlayGroup()failed";
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                mLastError = "Play failed..." + e.ToString();
                return false;
            }
        }

        /// <summary>
        /// Uses the same guards and error order as Play, but calls CueGroup on the stream instead
        /// of PlayGroup.
        /// </summary>
        public bool PlayCue()
        {
            try
            {
                if (mCurrentGroupID == -1) //Invalid group ID
                {
                    mLastError = "Cue..No Current Group";
                    return false;
                }
                if (mCurrentStream == null)
                {
                    mLastError = "Cue..No Current Stream";
                    return false;
                }

                if (PublicStreamResult.Success != mCurrentStream.CueGroup())
                {
                    mLastError = "mCurrentStream.CueGroup()failed";
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                mLastError = "Cue failed..." + e.ToString();
                return false;
            }
        }

        public bool Stop()
        {
            try
            {
                if (mCurrentStream == null)
                {
                    mLastError = "Stop..No Current Stream";
                    return false;
                }

                if (PublicStreamResult.Success != mCurrentStream.Stop())
                {
                    mLastError = "mCurrentStream.Stop()failed";
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                mLastError = "Stop failed..." + e.ToString();
                return false;
            }
        }

        public bool Pause()
        {
            return false;
        }

        public bool Unpause()
        {
            return false;
        }

        /// <summary>
        /// Requires the remote status to equal PlayCued. Aliases that share its value, such as
        /// STATUS_PRECUE, eCued and Queued, also pass. Reading Status and calling StartFromCue are
        /// two separate remote calls.
        /// </summary>
        public bool StartPlay()
        {
            try
            {
                if (mCurrentGroupID == -1) //Invalid group ID
                {
                    mLastError = "Start..No Current Group";
                    return false;
                }
                if (mCurrentStream == null)
                {
                    mLastError = "Start..No Current Stream";
                    return false;
                }

                if (mCurrentStream.Status != StreamStatus.PlayCued)
                {
                    mLastError = "Start..Not Cued";
                    return false;
                }

                if (PublicStreamResult.Success != mCurrentStream.StartFromCue())
                {
                    mLastError = "mCurrentStream.StartFromCue()failed";
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                mLastError = "StartFromCue failed..." + e.ToString();
                return false;
            }
        }

        /// <summary>
        /// Unlike the other commands, a non-Success result returns false without writing
        /// mLastError, so GetLastError may still show an older message.
        /// </summary>
        public bool GoToBlack()
        {
            try
            {
                if (null == mCurrentStream)
                {
                    mLastError = "No CurrentStream";
                    return false;
                }

                return (mCurrentStream.GoToBlack() == PublicStreamResult.Success);
            }
            catch (Exception e)
            {
                mLastError = "GoToBlack failed..." + e.ToString();
                return false;
            }

        }

        public bool JogBegin()
        {
            try
            {
                if (mCurrentStream == null)
                {
                    mLastError = "Jog..No Current Stream";
                    return false;
                }

                if (PublicStreamResult.Success != mCurrentStream.JogBegin())
                {
                    mLastError = "mCurrentStream.JogBegin()failed";
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                mLastError = "Stop failed..." + e.ToString();
                return false;
            }
        }

        public bool JogEnd()
        {
            try
            {
                if (mCurrentStream == null)
                {
                    mLastError = "JogEnd..No Current Stream";
                    return false;
                }

                if (PublicStreamResult.Success != mCurrentStream.JogEnd())
                {
                    mLastError = "mCurrentStream.JogEnd()failed";
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                mLastError = "Stop failed..." + e.ToString();
                return false;
            }
        }

        /// <summary>
        /// Goto below runs this same call between JogBegin and JogEnd in one step.
        /// </summary>
        public bool JogLocate(int theFrame)
        {
            try
            {
                if (mCurrentStream == null)
                {
                    mLastError = "JogLocate..No Current Stream";
                    return false;
                }

                if (PublicStreamResult.Success != mCurrentStream.JogLocate(theFrame))
                {
                    mLastError = "mCurrentStream.JogLocate()failed";
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                mLastError = "Stop failed..." + e.ToString();
                return false;
            }
        }

        /// <summary>
        /// Runs JogBegin, JogLocate and JogEnd in that order. It stops at the first result that is
        /// not Success and names that step in mLastError, so a failure in JogLocate returns without
        /// calling JogEnd.
        /// </summary>
        public bool Goto(int theFrame)
        {
            try
            {
                if (mCurrentStream == null)
                {
                    mLastError = "No Current Stream";
                    return false;
                }

                if (PublicStreamResult.Success != mCurrentStream.JogBegin())
                {
                    mLastError = "mCurrentStream.JogBegin()failed";
                    return false;
                }

                if (PublicStreamResult.Success != mCurrentStream.JogLocate(theFrame))
                {
                    mLastError = "mCurrentStream.JogLocate()failed";
                    return false;
                }

                if (PublicStreamResult.Success != mCurrentStream.JogEnd())
                {
                    mLastError = "mCurrentStream.JogEnd()failed";
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                mLastError = "Stop failed..." + e.ToString();
                return false;
            }
        }

        /// <summary>
        /// Returns 0 when there is no current stream or the call fails. Otherwise it passes on the
        /// int from the stream's CurrentFrameRate method.
        /// </summary>
        public int GetCurrentFrameRate()
        {
            try
            {
                if (mCurrentStream == null)
                {
                    mLastError = "GetCurrentFrameRate..No Current Stream";
                    return 0;
                }
                return mCurrentStream.CurrentFrameRate();
            }
            catch (Exception e)
            {
                mLastError = "GetCurrentFrameRate failed..." + e.ToString();
                return 0;
            }
        }

        /// <summary>
        /// Returns the stream's Timecode as the frame number. Because 0 is also a valid frame, a 0
        /// result alone does not show whether the call failed.
        /// </summary>
        public int GetCurrentFrame()
        {
            try
            {
                if (mCurrentStream == null)
                {
                    mLastError = "GetCurrentFrame..No Current Stream";
                    return 0;
                }
                return mCurrentStream.Timecode;
            }
            catch (Exception e)
            {
                mLastError = "GetCurrentFrame failed..." + e.ToString();
                return 0;
            }
        }

        /// <summary>
        /// Holds the latest failure text, with exception details appended wherever one was caught.
        /// It starts null.
        /// </summary>
        public string GetLastError()
        {
            return mLastError;
        }

        /// <summary>
        /// ServerOnline
        /// 确定服务器在线，
        /// - 查询DNS 
        /// </summary>
        public bool ServerOnline
        {
            // True when the server name resolves to at least one address. Each read performs a
            // fresh DNS lookup.
            get
            {
                return null != ServerIPAddress;
            }
        }
        /// <summary>
        /// mConnectionString
        /// </summary>
        public string ServerIPAddress
        {
            // Resolves mConnectionString and returns the first address as text. A null name, a
            // failed lookup or an empty address list all end in the catch and yield null, which
            // ServerOnline treats as offline.
            get
            {
                try
                {
                    IPHostEntry tIPHostEntry = Dns.Resolve(mConnectionString);
                    return tIPHostEntry.AddressList[0].ToString();
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// PublicStreamFactory
        /// </summary>
        public RemotingPublicStreamObjectFactory PublicStreamFactory
        {
            get
            {
                if (!ServerOnline)return null;
                //Systems use port 8866
                string tUrl = string.Format("tcp://{0}:{1}/", ServerIPAddress,
                    RemotingConsts.DefaultTCPPort);
                return new RemotingPublicStreamObjectFactory(tUrl);
            }
        }
    }
}
