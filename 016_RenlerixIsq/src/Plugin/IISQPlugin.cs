using System;
using System.Windows.Forms;

using Renlerix.Isq.HealthStatusLib;

namespace Renlerix.Isq.Plugin
{
	/// <summary>
	/// Raised by a plugin with its own instance as source so one handler can serve several plugins.
	/// </summary>
	public delegate void HealthStatusChangedDelegate(IISQPlugin source, HealthStatus newStatus);

    /// <summary>
    /// This is the mininum definition required to be a plug in
    /// </summary>
    public interface IISQPlugin
    {

        /// <summary>
        /// An event fires if the health status of the plugin changes
        /// </summary>
        event HealthStatusChangedDelegate HealthStatusChanged;

        /// <summary>
        /// Returns the name of the plugin, used for display purposes only.
        /// </summary>
        string AssemblyName
        {
            // Shown to users only; nothing here uses it as a lookup key.
            get;
        }

        /// <summary>
        /// Return the description of the plugin, used for display purposes only
        /// </summary>
        string Description
        {
            get;
        }

        /// <summary>
        /// Return the name of the plugin, used for display purposes only
        /// </summary>
        string Name
        {
            get;
        }

        /// <summary>
        /// Get the version of this plugin
        /// </summary>
        string Version
        {
            get;
        }

        /// <summary>
        /// Return a configuration dialog (may be null)
        /// </summary>
        Form ConfigurationDialog
        {
            // May be null when the plugin has nothing to configure, so callers must check before
            // showing it.
            get;
        }

        /// <summary>
        /// Returns a HealthStatus which indictes a plugin's overall health.
        /// </summary>
        HealthStatus HealthReport
        {
            get;
        }

        /// <summary>
        /// Opens the plugin, preparing any database connections, channels, etc..
        /// </summary>
        /// <returns>
        /// true if the plugin was successfully opened, false otherwise
        /// </returns>
        bool OpenPlugin();

        /// <summary>
        /// Closes the plugin, shutting down any database connections, opened channels, etc..
        /// </summary>
        /// <returns>
        /// true if the plugin was successfully closed, false otherwise
        /// </returns>
        bool ClosePlugin();

        /// <summary>
        /// Asks the plugin to do a command (usually attached to the GUI)
        /// </summary>
        /// <param name="cmd">name of the command in the plugin</param>
        /// <param name="args">generic object args</param>

        void SubmitCommand(string cmd, params object[] args);

        /// <summary>
        /// Asks the plugin to do a "query".  Semantically queries should act
        /// like C++ "const" methods.  Those methods are not to change plugin state.
        /// </summary>
        /// <param name="cmd">name of the command in the plugin</param>
        /// <param name="args">generic object args</param>
        /// <returns>object returned by the plugin...</returns>
        object SubmitQuery(string cmd, params object[] args);

    }

    /// <summary>
    /// One named command a plugin exposes; ExecuteQuery should not change plugin state.
    /// </summary>
    public interface IPluginCommand
    {

        /// <summary>
        /// Executes a command, typically triggered via a button click.
        /// </summary>
        /// <param name="args">Any number of string arguments.</param>
        void Execute(object[] args);

        /// <summary>
        /// Executes a "query".  Semantically queries should act
        /// like C++ "const" methods.  Those methods are not to change plugin state.
        /// </summary>
        /// <param name="args">Any number of string arguments.</param>
        object[] ExecuteQuery(object[] args);

        /// <summary>
        /// Return the name of the command
        /// </summary>
        string CommandName
        {
            get;
        }
    }
}
