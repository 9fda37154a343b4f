/*
 * The read side of the repository. Every query returns a RepositoryReaderResult status and hands
 * back any data through ref parameters, so callers should check for Success before using the
 * output. Group queries take a FrameRates so that positions can be reported in frames.
 */
using System.Collections;

using static Renlerix.Utility.TimeCode;

namespace Renlerix.Solsavel.Shared.RepositoryCommon
{
	/// <summary>
	/// IRepositoryReader defines the interface that allows access to the various reporting and loading methods available to public consumers
	/// of these classes.
	/// </summary>
	public interface IRepositoryReader
	{
		/// <summary>
		/// The count comes back through the ref parameter. Its value matters only when the result
		/// is Success.
		/// </summary>
		RepositoryReaderResult GetNumGroupsForAudio(AudioElement e, ref int numGroups);
		RepositoryReaderResult GetNumGroupsForVideo(VideoElement e, ref int numGroups);
		RepositoryReaderResult GetElementGroups(ref ArrayList theGroups, bool getDetails, FrameRates frameRate);		
		RepositoryReaderResult GetAudioElements(ref ArrayList theElements);
		RepositoryReaderResult GetVideoElements(ref ArrayList theElements);
		RepositoryReaderResult GetGroupDetails(ref ElementGroup theGroup, FrameRates frameRate);
		RepositoryReaderResult GetGroupByUserDefinedID(ref ElementGroup theGroup, string theID, FrameRates frameRate);
		RepositoryReaderResult GetGroupByGuid(ref ElementGroup theGroup, string theGuid, FrameRates frameRate);
		RepositoryReaderResult GetAudioElementByGuid(ref AudioElement theElement, string theGuid);
		RepositoryReaderResult GetVideoElementByGuid(ref VideoElement theElement, string theGuid);

		/// <summary>
		/// The in-use answer is given by the returned status itself, because there is no ref
		/// output.
		/// </summary>
		RepositoryReaderResult IsVideoElementInUse(VideoElement theElement);
		RepositoryReaderResult IsAudioElementInUse(AudioElement theElement);

        RepositoryReaderResult GetGroupIdListFifo(ref ArrayList idList);
        RepositoryReaderResult GetElementGroupTransactionCount(ref int count);
	}
}
