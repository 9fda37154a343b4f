// Namespaces that the channel controller imports but from which it uses no type. They hold nothing;
// declaring them lets those using directives stand. (An empty namespace is not seen from another
// assembly, so they are declared here, where they are imported.)
namespace Renlerix.Solsavel.Shared.UserSession.Interop { }
namespace Renlerix.Solsavel.Shared.ElementEngineCommon.Interop { }
namespace Renlerix.Solsavel.Shared.RepositoryCommon.Interop { }
namespace Renlerix.Isq.Shared.Interop { }
namespace Renlerix.Playlist.PlaylistService.Interop.ElementInteraction { }
namespace Renlerix.Playlist.SessionFolder.Service { }
