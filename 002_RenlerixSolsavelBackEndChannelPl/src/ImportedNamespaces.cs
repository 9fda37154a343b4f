// Namespaces that the plug-in imports but from which it uses no type. They hold nothing; declaring
// them lets those using directives stand.
namespace Renlerix.Solsavel.Shared.CommonDataTypes { }
namespace Renlerix.Mdi.CoreApp.ManageWindows { }
namespace Renlerix.Configuration.Dockable { }
namespace Renlerix.Solsavel.FileIngest { }
namespace Renlerix.Jobframework.HardwareManager { }
namespace Renlerix.Utility.GeometryTools { }
namespace Renlerix.Utility.Diagnostics { }
namespace Renlerix.Utility.Resources { }
namespace Renlerix.APIs.UI { }
namespace Renlerix.Solsavel.BackEnd.Properties { }
namespace Renlerix.Solsavel.BackEnd.LoggingFramework { }
namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn.Properties { }
namespace Renlerix.Solsavel.BackEnd.Diagnostics { }
namespace Renlerix.Solsavel.BackEnd.Utility { }
namespace Renlerix.Solsavel.iServices { }
namespace QTOControlLib { }
namespace Leitch { }
