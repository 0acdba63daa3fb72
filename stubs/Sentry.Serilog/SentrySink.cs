// Replacement for the Sentry.Serilog package, which no registry here serves: a Serilog sink that
// hands events and breadcrumbs on to the Sentry SDK.
using System;
using Sentry;
using Sentry.Serilog;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Serilog
{
    public static class SentrySinkExtensions
    {
        public static LoggerConfiguration Sentry(this LoggerSinkConfiguration loggerConfiguration, Action<SentrySerilogOptions> configureOptions)
        {
            var options = new SentrySerilogOptions();
            configureOptions(options);
            return loggerConfiguration.Sink(new SentrySink(options));
        }
    }
}

namespace Sentry.Serilog
{
    public class SentrySerilogOptions : SentryOptions
    {
        public LogEventLevel MinimumBreadcrumbLevel { get; set; }

        public LogEventLevel MinimumEventLevel { get; set; }
    }

    public sealed class SentrySink : ILogEventSink, IDisposable
    {
        private readonly SentrySerilogOptions _options;
        private readonly IDisposable _sdk;

        public SentrySink(SentrySerilogOptions options)
        {
            _options = options;
            _sdk = SentrySdk.Init(options);
        }

        public void Emit(LogEvent logEvent)
        {
            var message = logEvent.RenderMessage();
            // LogEventLevel runs Verbose = 0 .. Fatal = 5; SentryLevel Debug = 0 .. Fatal = 4 and
            // BreadcrumbLevel Debug = -1 .. Fatal = 3, so Verbose falls to Debug in both.
            if (logEvent.Level >= _options.MinimumEventLevel)
            {
                SentrySdk.CaptureEvent(new SentryEvent(logEvent.Exception)
                {
                    Message = message,
                    Level = (SentryLevel)Math.Max(0, (int)logEvent.Level - 1)
                });
            }

            if (logEvent.Level >= _options.MinimumBreadcrumbLevel)
            {
                SentrySdk.AddBreadcrumb(message, level: (BreadcrumbLevel)Math.Max(-1, (int)logEvent.Level - 2));
            }
        }

        public void Dispose() => _sdk.Dispose();
    }
}
