using Renlerix.Communications;
using Renlerix.Communications.Remoting;
using Renlerix.Communications.Services;

namespace Renlerix.Lyric {
	/// <summary>
	/// Summary description for LyricTargetRegistryProvider.
	/// </summary>
	public interface ILyricTargetRegistry : IService, IPingable {
		/// <summary>
		/// The given Lyric channel has connected to the registry.
		/// </summary>
		/// <param name="theChannel"></param>
		void RegisterLyricChannel(ILyricFacade theChannel);

		/// <summary>
		/// The given Lyric channel should be removed from the registry.
		/// </summary>
		/// <param name="theChannel"></param>
		void UnregisterLyricChannel(ILyricFacade theChannel);
	}
}
