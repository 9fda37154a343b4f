// Namespaces that the server's parts import but from which they use no type. They hold nothing;
// declaring them lets those using directives stand. (Declared here, not in the Renlerix library,
// where a namespace Renlerix.Application would hide System.Windows.Forms.Application.)
namespace Renlerix.Application.AppUtility { }
namespace Renlerix.Solsavel.Shared.InformationDataStructures { }
namespace Belikov.GenuineChannels.DotNetRemotingLayer { }
