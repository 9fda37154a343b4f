// Namespaces that the clip server's shared parts import but from which they use no type. They hold
// nothing; declaring them lets those using directives stand.
namespace Renlerix.Solsavel.Shared.StreamManagement { }
namespace Renlerix.Utility.StringParsing { }
namespace Renlerix.Utility.Gdi { }
namespace Renlerix.Utility.Settings { }
namespace Renlerix.Interfaces.Common { }
namespace JobFramework { }
namespace TimeCodeEditCtrl { }
namespace IS3 { }
namespace altapro.Control { }
