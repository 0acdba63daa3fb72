using System;
using System.Collections.Generic;

namespace TestPlugin
{
    /// <summary>
    /// The module that EntryPoint runs and stops.
    /// </summary>
    public static class Plugin
    {
        /// <summary>
        /// Handlers the module attaches go onto <paramref name="subscriptions"/>; it attaches none yet.
        /// </summary>
        public static void Run(Stack<IDisposable> subscriptions, string releaseVersion)
        {
            PluginContext.Log.Information("Module started, release {ReleaseVersion:l}", releaseVersion);
        }

        public static void Stop()
        {
            PluginContext.Log.Information("Module stopped");
        }
    }
}
