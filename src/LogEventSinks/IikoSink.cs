/*
 * Forwards Serilog events to the host's plugin log. Each message is rendered with the stored
 * format provider and then routed by its level.
 */
using System;
using Resto.Front.Api;
using Serilog.Core;
using Serilog.Events;

namespace Plugin.LogEventSinks
{
    public class IikoSink : ILogEventSink
    {
        private readonly IFormatProvider _formatProvider;

        public IikoSink(IFormatProvider formatProvider)
        {
            // May be null, which is the default passed by the extension method.
            _formatProvider = formatProvider;
        }

        public void Emit(LogEvent logEvent)
        {
            var message = logEvent.RenderMessage(_formatProvider);
            // Only Error maps to Error and only Information maps to Info. Every other level,
            // including Fatal, Debug and Verbose, goes to Warn, and only Error events pass their
            // exception on.
            if (logEvent.Level == LogEventLevel.Error)
            {
                if (logEvent.Exception != null)
                {
                    PluginContext.Log.Error(message, logEvent.Exception);
                }
                else
                {
                    PluginContext.Log.Error(message);
                }
            }

            else if (logEvent.Level == LogEventLevel.Information)
            {
                PluginContext.Log.Info(message);
            }

            else
            {
                PluginContext.Log.Warn(message);
            }
                
        }
    }
}
