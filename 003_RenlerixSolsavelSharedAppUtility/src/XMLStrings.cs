/*
 * String constants whose values match their member names, so XML names can be referenced without
 * repeating literal text.
 */
namespace Renlerix.Solsavel.Shared.AppUtility
{
    public struct XMLStrings
    {
        /// <summary>
        /// Inside this struct, the simple name System resolves to this constant, so code added here
        /// must write global::System to reach the framework namespace.
        /// </summary>
        public const string System = "System";
        public const string Logging = "Logging";
        public const string Hardware = "Hardware";
        public const string Database = "Database";
        public const string Channels = "Channels";
        public const string RemoteSystems = "RemoteSystems";
        public const string FrontEnd = "FrontEnd";
        public const string Streams = "Streams";
        public const string Simulation = "Simulation";
        public const string RecordDialogs = "RecordDialogs";
        public const string CamioSettings = "CamioSettings";
    }
}
