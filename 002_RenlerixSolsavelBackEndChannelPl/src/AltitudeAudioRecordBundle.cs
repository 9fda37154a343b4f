using System;
using Renlerix.Solsavel.Shared.ChannelPlugIn;
using Renlerix.Solsavel.Shared.RepositoryCommon;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
    /// <summary>
    /// Bundles an element and a record track together to
    /// make them a drag and droppable item. This subclass of 
    /// RecordBundle names its track through the Altitude channel definer.
    /// </summary>
    [Serializable]
    public class AltitudeAudioRecordBundle : RecordBundle
    {
	    /// <summary>
	    /// The track is stored so that ToString can name it through the channel definer.
	    /// </summary>
	    public AltitudeAudioRecordBundle( Element e, int track )
            : base( e, track )
	    {
            mRecordTrack = track;
	    }

		override public string ToString()
		{
			return AltitudeChannelDefiner.Instance.AudioTrackToString( mRecordTrack );		
		}
	}
}
