/*
 * Adds a fluent WriteTo.IikoSink() call to Serilog configuration.
 */
using System;
using Plugin.LogEventSinks;
using Serilog;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Plugin.Extensions
{
    public static class LoggerSinkConfigurationExtensions
    {
        public static LoggerConfiguration IikoSink(this LoggerSinkConfiguration loggerConfiguration, IFormatProvider formatProvider = null)
        {
            // Verbose as the minimum level means the sink receives events of every level.
            return loggerConfiguration.Sink(new IikoSink(formatProvider), LogEventLevel.Verbose);
        }
    }
}
