/*
 * Redirects standard output into a string, runs the plugin or its terminal log sink, then checks
 * the captured lines. One test drives the plugin's lifecycle through EntryPoint with a static
 * Serilog call in between; the other builds a standalone logger with IikoSink and checks the line
 * each Serilog level produces.
 */
using System;
using System.IO;
using Plugin;
using Plugin.Extensions;
using Serilog;
using Xunit;

namespace Plugin.Tests
{
    // Both tests read the terminal log, which the API stand-in writes to standard output.
    public class PluginTests
    {
        /// <summary>
        /// Returns everything written to Console.Out while the action runs.
        /// </summary>
        private static string CaptureTerminalLog(Action action)
        {
            var original = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                // Restoring in finally keeps a throwing action from leaving later tests writing
                // into this test's StringWriter.
                Console.SetOut(original);
            }

            return output.ToString();
        }

        [Fact]
        public void StartLogAndStopReachTheTerminalLogInOrder()
        {
            var log = CaptureTerminalLog(() =>
            {
                // Constructing EntryPoint must start the module, and Dispose must stop it; the
                // static Log.Error between them must reach the terminal log with the exception
                // text appended.
                var plugin = new EntryPoint();
                Log.Error(new InvalidOperationException("boom"), "Order failed");
                plugin.Dispose();
            });

            var started = log.IndexOf("Info Module started, release 0.1.70.2", StringComparison.Ordinal);
            var error = log.IndexOf("Error Order failed System.InvalidOperationException: boom", StringComparison.Ordinal);
            var moduleStopped = log.IndexOf("Info Module stopped", StringComparison.Ordinal);
            // A missing line gives -1 from IndexOf, and the chain started >= 0, started < error,
            // error < moduleStopped then fails, so this checks presence and order at once.
            Assert.True(started >= 0 && started < error && error < moduleStopped, log);
            // "Plugin stopped." must be the last line written.
            Assert.EndsWith("Info Plugin stopped." + Environment.NewLine, log);
        }

        [Fact]
        public void IikoSinkMapsInformationToInfoErrorToErrorAndTheRestToWarn()
        {
            var log = CaptureTerminalLog(() =>
            {
                // The using block disposes the logger, and with it its sinks, before standard
                // output is restored.
                using (var logger = new LoggerConfiguration().MinimumLevel.Verbose().WriteTo.IikoSink().CreateLogger())
                {
                    logger.Information("information");
                    logger.Error("error");
                    logger.Error(new Exception("cause"), "error with exception");
                    logger.Warning("warning");
                    logger.Debug("debug");
                    logger.Verbose("verbose");
                    logger.Fatal("fatal");
                }
            });

            // Expects exactly one line per event, in call order; Debug, Verbose and even Fatal all
            // come out as Warn, and the final empty string is what Split leaves after the last
            // newline.
            Assert.Equal(new[]
            {
                "Info information",
                "Error error",
                "Error error with exception System.Exception: cause",
                "Warn warning",
                "Warn debug",
                "Warn verbose",
                "Warn fatal",
                ""
            }, log.Split(new[] { Environment.NewLine }, StringSplitOptions.None));
        }
    }
}
