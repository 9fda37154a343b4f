// Namespaces that the playlist parts import but from which they use no type. They hold nothing;
// declaring them lets those using directives stand.
namespace Renlerix.Debug { }
namespace Renlerix.Options { }
namespace Renlerix.Asset.Options { }
namespace Renlerix.Common.Utilities.RenlerixEventLog { }
namespace Renlerix.Command.DataType { }
namespace Renlerix.Isq.Utilities.MacroValue { }
namespace Renlerix.Isq.Utilities.IdleTimeouts.Exceptions { }
namespace Renlerix.Utility.Extensions { }
namespace Renlerix.Isq.Shared.PlaylistTypes { }
namespace Renlerix.Playlist.Status.Managers { }
