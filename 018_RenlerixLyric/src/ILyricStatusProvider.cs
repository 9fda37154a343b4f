using System.Collections;

namespace Renlerix.Lyric {
	#region Status provider

	/// <summary>
	/// A listener registers here and then reads CurrentStatuses; LyricObsever expects that list to
	/// be non-null.
	/// </summary>
	public interface ILyricStatusProvider {

		/// <summary>
		/// Get the current status of the mediator.
		/// </summary>
		IList CurrentStatuses {
			get;
		}
		void RegisterStatusListener(ILyricStatusListener theListener);
		void UnregisterStatusListener(ILyricStatusListener theListener);
		void Shutdown();
	}
	#endregion Status provider
}
