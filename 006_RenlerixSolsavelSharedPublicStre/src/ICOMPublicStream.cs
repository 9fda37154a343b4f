using System;
using System.Runtime.InteropServices;
using Renlerix.Solsavel.Shared.RepositoryCommon;

namespace Renlerix.Solsavel.Shared.PublicStreams
{
    /// <summary>
    /// COM contract. Methods report failure through their return value, and GetLastError gives the
    /// text.
    /// </summary>
    [Guid("3FCD5439-A738-42da-BB2C-0EDE3A22C2CD")]
    public interface ICOMPublicStream
    {
        /// <summary>
        /// Connects to the public stream system.
        /// </summary>
        /// <param name="theConnectionString">The name of the server.</param>
        bool SystemConnect(string theConnectionString);

        /// <summary>
        /// Disconnects to the public stream system.
        /// </summary>
        bool SystemDisconnect();

        /// <summary>
        /// Gets the stream count.
        /// </summary>
        int GetStreamCount();

        /// <summary>
        /// Gets the stream info
        /// This is an array of stream info structures.
        /// </summary>
        IStreamInfo GetStreamInfo(int theStreamIndex);

        /// <summary>
        /// This establishes a connection to a specific Public Stream.
        /// </summary>
        /// <param name="theStreamID">The name of the stream.</param>
        bool StreamConnect(string theStreamID);

        /// <summary>
        /// This breaks the connection to a specific Public Stream.
        /// </summary>
        bool StreamDisconnect();

        /// <summary>
        /// Gets the stream status.
        /// </summary>
        StreamStatus GetStreamStatus();

        /// <summary>
        /// Sets the current group.
        /// Pre queues the group
        /// </summary>
        /// <param name="theGroupID">The group ID.</param>
        bool SetCurrentGroup(int theGroupID);

        /// <summary>
        /// With no connected stream, get returns null and set does nothing.
        /// </summary>
        ElementGroup ElementGroup { get; set;}

        /// <summary>
        /// Plays the current group.
        /// Must have done a PrepGroup first
        /// </summary>
        bool Play();

        /// <summary>
        /// Cues the current group.
        /// Must have done a PrepGroup first
        /// </summary>
        bool PlayCue();

        /// <summary>
        /// Stops the current playback.
        /// </summary>
        bool Stop();


        /// <summary>
        /// Pauses the current playback.
        /// </summary>
        bool Pause();

        /// <summary>
        /// Unpauses the playback.
        /// </summary>
        bool Unpause();

        /// <summary>
        /// Starts the playback.
        /// </summary>
        bool StartPlay();

        /// <summary>
        /// Forces playback to black
        /// </summary>
        bool GoToBlack();

        /// <summary>
        /// Gets the current frame rate.
        /// </summary>
        int GetCurrentFrameRate();

        /// <summary>
        /// Jogs the begin for positioning
        /// </summary>
        bool JogBegin();

        /// <summary>
        /// Jogs the end and redraws
        /// </summary>
        bool JogEnd();

        /// <summary>
        /// Jogs the locate.
        /// Puts frame in framebuffer ready to be displayed
        /// </summary>
        /// <param name="theFrame">The frame number.</param>
        bool JogLocate(int theFrame);

       
        /// <summary>
        /// Jumps to a frame by running JogBegin, JogLocate and JogEnd in turn.
        /// </summary>
        bool Goto(int theFrame);

        /// <summary>
        /// Gets the current frame.
        /// </summary>
        int GetCurrentFrame();

        /// <summary>
        /// Gets the last error.
        /// </summary>
        string GetLastError();

    }
}
