/*
 * Entry point that runs the plugin's form on a single-threaded apartment thread, as Windows Forms
 * requires, and lets other code reach the form's target agent. Main stores the plugin, creates a
 * PluginForm bound to it and blocks in Application.Run until the form closes. GetAgent reads the
 * form that Main created.
 */
using System;
using System.Windows.Forms;

using Renlerix.Playlist;
using Renlerix.Playlist.PlaylistService;

namespace Renlerix.Isq.Plugin.LyricOutput
{
    //************************************************************************
    // Program Class
    //************************************************************************
    static class Program
    {
        //************************************************************************
        // Program Member Variable(s)
        //************************************************************************
        private static IISQPlugin thePlugin = null;
        /// <summary>
        /// Only Main assigns this field and GetAgent reads it, so GetAgent must be called after
        /// Main has created the form.
        /// </summary>
        private static PluginForm form = null;
        //************************************************************************
        // Program Method(s)
        //************************************************************************

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        public static void Main(IISQPlugin thePluginSet)
        {
            Application.EnableVisualStyles();

            thePlugin = thePluginSet;
            form = new PluginForm();
            form.Plugin = thePluginSet;

            Application.Run(form);
        }

        //****************************************************************************
        // Get TargetAgent returns a ITargetAgent based off of the form's TargetAgent.
        //****************************************************************************
        public static ITargetAgent GetAgent()
        {
            // Returns null when the form has no agent set.
            if (form.TargetAgentProp != null)
            {
                return form.TargetAgentProp;
            }

            return null;
        }

    }//End of Program Class.
}
