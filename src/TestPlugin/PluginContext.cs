using Serilog;
using static Plugin.Consts;

namespace TestPlugin
{
    /// <summary>
    /// The module's context; built once the plugin's Serilog logger exists.
    /// </summary>
    public static class PluginContext
    {
        public static ILogger Log { get; private set; }

        public static void Initialize()
        {
            Log = Serilog.Log.ForContext("PluginName", PluginName);
        }
    }
}
