namespace Renlerix.Isq.Plugin.LyricOutput
{
    using LyricLib;

    /// <summary>
    /// A pair with named parts.
    /// </summary>
    public class Tuple<T1, T2>
    {
        public Tuple(T1 first, T2 second)
        {
            this.First = first;
            this.Second = second;
        }

        public T1 First { get; private set; }

        public T2 Second { get; private set; }
    }

    /// <summary>
    /// The name and file a scene was loaded under, kept in its "ISQLyricServer::ISQ" properties;
    /// a scene loaded elsewhere falls back to its own name and file.
    /// </summary>
    public static class SceneProxyExtensions
    {
        private const string IsqProperties = "ISQLyricServer::ISQ";

        public static string GetName(this ISceneProxy scene)
        {
            return Stored(scene, "Name") ?? scene.Name;
        }

        public static string GetFileName(this ISceneProxy scene)
        {
            return Stored(scene, "FileName") ?? scene.Filename;
        }

        private static string Stored(ISceneProxy scene, string key)
        {
            var properties = (ICustPropsProxy)scene.Properties(IsqProperties);
            object value = properties == null ? null : properties.GetValue(key);
            return value == null || value.ToString().Length == 0 ? null : value.ToString();
        }
    }
}
