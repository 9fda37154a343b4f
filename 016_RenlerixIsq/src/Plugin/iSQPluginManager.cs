using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Renlerix.Isq.Utilities.Logging;

namespace Renlerix.Isq.Plugin
{
    /// <summary>
    /// Finds the plugins in the Plugins folder beside the program and creates each of them once:
    /// every public, non-abstract IISQPlugin type with a default constructor in the folder's
    /// assemblies. A file or type that fails to load is logged and skipped.
    /// </summary>
    public class iSQPluginManager
    {
        private static iSQPluginManager sCurrent;
        /// <summary>
        /// The manager the service made, for the pages that list its plugins.
        /// </summary>
        public static iSQPluginManager Current { get { return sCurrent; } }

        private List<IISQPlugin> mLoadedPlugins = new List<IISQPlugin>();
        public List<IISQPlugin> LoadedPlugins
        {
            get { return mLoadedPlugins; }
        }

        public iSQPluginManager()
        {
            string folder = Path.Combine(Application.StartupPath, "Plugins");
            if (Directory.Exists(folder))
            {
                string[] files = Directory.GetFiles(folder, "*.dll");
                Array.Sort(files, StringComparer.OrdinalIgnoreCase);
                foreach (string file in files)
                {
                    LoadPlugins(file);
                }
            }
            sCurrent = this;
        }

        /// <summary>
        /// The plugins of the given kind. Every plugin found is loaded, so the flag for loaded
        /// plugins only returns them all.
        /// </summary>
        public List<T> GetAllPluginsByType<T>(bool loadedOnly)
        {
            return mLoadedPlugins.OfType<T>().ToList();
        }

        private void LoadPlugins(string file)
        {
            Type[] types;
            try
            {
                types = Assembly.LoadFrom(file).GetTypes();
            }
            catch (Exception ex)
            {
                MasterLogger.Instance.LogError("Cannot load plugin file " + file + ": " + ex.Message);
                return;
            }

            foreach (Type type in types)
            {
                if (!type.IsPublic || type.IsAbstract || !typeof(IISQPlugin).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) == null)
                    continue;

                try
                {
                    mLoadedPlugins.Add((IISQPlugin)Activator.CreateInstance(type));
                }
                catch (Exception ex)
                {
                    MasterLogger.Instance.LogError("Cannot create plugin " + type.FullName + ": " + ex.Message);
                }
            }
        }
    }
}
