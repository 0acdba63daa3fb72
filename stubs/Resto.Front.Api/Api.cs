// Stand-in for iikoFront's plugin API: only the members the plugin calls. The terminal's log is
// written to standard output; no licence is checked or granted here.
using System;

namespace Resto.Front.Api
{
    public interface IFrontPlugin : IDisposable
    {
    }

    public interface ILog
    {
        void Error(string message);
        void Error(string message, Exception exception);
        void Info(string message);
        void Warn(string message);
    }

    public static class PluginContext
    {
        public static ILog Log { get; } = new ConsoleLog();

        private sealed class ConsoleLog : ILog
        {
            public void Error(string message) => Write("Error", message, null);
            public void Error(string message, Exception exception) => Write("Error", message, exception);
            public void Info(string message) => Write("Info", message, null);
            public void Warn(string message) => Write("Warn", message, null);

            private static void Write(string level, string message, Exception exception) =>
                Console.Out.WriteLine(exception == null ? $"{level} {message}" : $"{level} {message} {exception}");
        }
    }
}

namespace Resto.Front.Api.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PluginLicenseModuleIdAttribute : Attribute
    {
        public PluginLicenseModuleIdAttribute(int moduleId)
        {
        }
    }
}

namespace Resto.Front.Api.Attributes.JetBrains
{
    public sealed class UsedImplicitlyAttribute : Attribute
    {
    }
}
