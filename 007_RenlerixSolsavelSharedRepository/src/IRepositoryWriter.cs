namespace Renlerix.Solsavel.Shared.RepositoryCommon
{
	/// <summary>
	/// IRepositoryWriter defines an interface that allows access to the various persistence methods that can be
	/// invoked by public consumers of these classes.
	/// </summary>
	public interface IRepositoryWriter
	{
		/// <summary>
		/// The element is passed by ref, so the saved copy can be handed back to the caller.
		/// </summary>
		RepositoryWriterResult SaveAudioElement(ref AudioElement theElement);
		RepositoryWriterResult SaveVideoElement(ref VideoElement theElement);
		RepositoryWriterResult SaveElementGroup(ref ElementGroup theGroup);
		/// <summary>
		/// The previous version is passed too, so the save can be compared against the group it was
		/// copied from.
		/// </summary>
		RepositoryWriterResult SaveCopiedElementGroup(ref ElementGroup theGroup, ElementGroup previousVersion);
		RepositoryWriterResult DeleteElementGroup(ElementGroup theGroup);
		RepositoryWriterResult DeleteAudioElement(AudioElement theElement);
		/// <summary>
		/// This removes the element only from the group; the element itself is not deleted.
		/// </summary>
		RepositoryWriterResult RemoveAudioElementFromGroup(ElementGroup theGroup, GroupAudioElement theElement);
		RepositoryWriterResult DeleteVideoElement(VideoElement theElement);
		RepositoryWriterResult RemoveVideoElementFromGroup(ElementGroup theGroup, GroupVideoElement theElement);
	}
}
