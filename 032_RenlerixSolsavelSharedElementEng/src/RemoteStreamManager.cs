using System;
using System.Collections;

namespace Renlerix.Solsavel.Shared.ElementEngineCommon {

    /// <summary>
    /// This class maintains a list of RemoteStreams for a remote machine
    /// </summary>
    public class RemoteStreamManager : StreamManager {

        /// <summary>
        /// Default Constructor
        /// </summary>
        public RemoteStreamManager() {
        }

        /// <summary>
        /// This method updates the manager based on another local manager that contains references to actual streams
        /// </summary>
        /// <param name="manager"></param>
        public void UpdateManager( IStreamManager manager ) {
            // Detaches every RemoteStream from its local stream, so entries still unattached after
            // the loop can be told apart.
            ClearStreams( );

            ArrayList tmpStreamsList;
            if( manager != null ) {
                tmpStreamsList = manager.Streams;

                foreach( IStream stream in tmpStreamsList ) {
                    // Entries are keyed by configuration ID taken from the copy.
                    StreamConfiguration configuration = stream.StreamConfigurationCopy;

                    //we already have creaed a RemoteStream for this ID
                    if( mStreams.Contains( configuration.ID ) ) {
                        ((RemoteStream) mStreams[ configuration.ID ]).Stream = stream;
                    //this stream supports remote access
                    }else if( stream.StreamConfiguration.RemoteAccessEnabled ) {
                        // A stream is only added when remote access is enabled; entries that
                        // already exist are rebound whatever the flag says.
                        mStreams.Add( configuration.ID, new RemoteStream( stream ) );
                    }
                }

                // Becomes null if the local default stream is not remotely accessible.
                mDefaultStream = mStreams[ manager.DefaultStream.StreamConfigurationCopy.ID ] as IStream;
            }else{
                mStreams.Clear( );
                if( mSortedStreams != null ) mSortedStreams.Clear( );
                // After a null manager the sorted list is null, so a later DisableStreams call
                // skips the sorted list.
                mSortedStreams = null;
                return;
            }

            // Iterates a copy of the values so entries can be removed during the loop. Entries
            // whose local stream is no longer listed are dropped.
            foreach(RemoteStream remoteStream in new ArrayList( mStreams.Values )){
                if( !tmpStreamsList.Contains( remoteStream.Stream ) )
                    mStreams.Remove( remoteStream.Info.ID );
            }
        }

        /// <summary>
        /// This method removes all streams that are no longer active
        /// </summary>
        /// <param name="streamsToDisable"></param>
        public void DisableStreams( ArrayList streamsToDisable ) {
            foreach(string streamID in streamsToDisable) {
                if( mStreams.Contains( streamID ) ) {
                    // The stream is removed from both the lookup and the sorted list so the two
                    // stay consistent.
                    if( mSortedStreams != null && mSortedStreams.Contains( mStreams[ streamID ] ) )
                        mSortedStreams.Remove( mStreams[ streamID ] );

                    mStreams.Remove( streamID );
                }

                //they disabled the default stream
                if( mDefaultStream != null && mDefaultStream.Info.ID.Equals( streamID ) )
                    mDefaultStream = null;
            }

            //select a new default stream if the one they wanted disabled is gone
            if( mDefaultStream == null && mStreams.Count > 0 ) {
                // No break, so the new default is the last value in the hashtable's enumeration
                // order, which is unspecified.
                foreach( IStream stream in mStreams.Values )
                    mDefaultStream = stream;
            }
        }

        /// <summary>
        /// This method clears the references of all RemoteStreams to the master list
        /// </summary>
        public void ClearStreams() {
            foreach( IStream stream in mStreams.Values ) {
                if( stream is RemoteStream )
                    ((RemoteStream) stream).Stream = null;
            }
        }
    }
}
