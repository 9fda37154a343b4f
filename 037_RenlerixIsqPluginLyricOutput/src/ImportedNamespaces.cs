// Namespaces that the plugin's files import but from which they use no type. They hold nothing;
// declaring them lets those using directives stand.
namespace Renlerix.Isq.Shared { }
namespace Renlerix.Target.Lyric.Elements { }
namespace Renlerix.Lyric.Playlist.Commands { }
namespace Renlerix.Lyric.Playlist.Commands.Helpers { }
namespace Renlerix.Isq.Config { }
namespace Renlerix.Isq.Data.OptionsPlugin { }
namespace Renlerix.Isq.EventManagement { }
namespace Renlerix.Playlist.UI { }
namespace Renlerix.Isq.Utilities.Time { }
namespace Renlerix.Options { }
