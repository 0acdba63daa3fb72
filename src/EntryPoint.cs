/*
 * Sets up logging and the shared subscription stack when the object is constructed, then hands
 * that stack to TestPlugin.Plugin.Run so it can register disposables. Dispose reverses this: it
 * stops the plugin, disposes each subscription in last-in-first-out order, then flushes Serilog.
 * Exceptions from startup, from stopping and from each disposal are written to the host log
 * instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;
using Resto.Front.Api.Attributes.JetBrains;
using Serilog;
using Plugin.Extensions;
using TestPlugin;
using static Plugin.Consts;

namespace Plugin
{
    /// <summary>
    /// Плагин, запускаемый iikoFront
    /// </summary>
    [PluginLicenseModuleId(Consts.PluginLicenseModuleId)]
    public sealed class EntryPoint: IFrontPlugin
    {
        // при загрузке плагина iikoFront создает экземпляр данного класса автоматически.
        // iikoFront ждет, что у этого класса будет определен конструктор.
        private readonly Stack<IDisposable> subscriptions;

        /// <summary>
        /// Конструктор плагина.
        /// </summary>
        /// Для логирования используется интерфейс ILog, доступный в PluginContext.Log
        public EntryPoint()
        {
            // The stack is created before the try block so Dispose can still use it if startup
            // throws.
            subscriptions = new Stack<IDisposable>();

            // An exception here is logged and swallowed, so construction completes anyway, and any
            // subscriptions Run had already pushed stay on the stack for Dispose.
            try
            {
                // Called first so the logger and the plugin context are ready before Run starts.
                InitializeComponents();
                
                TestPlugin.Plugin.Run(subscriptions, ReleaseVersion);
            }
            catch (Exception e)
            {
                // The host log is used directly because Serilog may not be configured if
                // InitializeLogger was what failed.
                Resto.Front.Api.PluginContext.Log.Error(e.Message, e);
            }
        }

        private void InitializeComponents()
        {
            InitializeLogger();
            
            TestPlugin.PluginContext.Initialize();
        }

        private static void InitializeLogger()
        {
            // Every event gets four enrichment properties and goes to three sinks: the HTTP
            // endpoint, Sentry, and the host log through IikoSink.
            Log.Logger = new LoggerConfiguration()
                .Enrich
                .WithProperty("ProjectName", ProjectName)
                .Enrich
                .WithProperty("SourceName", SourceName)
                .Enrich
                .WithProperty("ReleaseVersion", ReleaseVersion)
                .Enrich
                .WithProperty("ReleaseType", ReleaseType)
                .WriteTo
                .Http(ElkUrl, null, null, 1000)
                .WriteTo
                .Sentry(o =>
                {
                    o.Dsn = SentryDsn;
                    o.SendDefaultPii = true;
                    o.StackTraceMode = Sentry.StackTraceMode.Enhanced;
                    o.Environment = ReleaseType;
                    o.Release = ReleaseVersion;

                    // Treat Warning and above both as breadcrumbs and as events
                    o.MinimumBreadcrumbLevel = Serilog.Events.LogEventLevel.Warning;
                    // Sentry creates events only for Warning and above.
                    o.MinimumEventLevel = Serilog.Events.LogEventLevel.Warning;

                    // The same four values are attached as Sentry tags, so events can be filtered
                    // by them.
                    o.DefaultTags.Add("ProjectName", ProjectName);
                    o.DefaultTags.Add("SourceName", SourceName);
                    o.DefaultTags.Add("ReleaseVersion", ReleaseVersion);
                    o.DefaultTags.Add("ReleaseType", ReleaseType);
                })
                .WriteTo
                .IikoSink()
                .CreateLogger();
        }

        public void Dispose()
        {
            try
            {
                // The plugin is stopped before its subscriptions are released.
                TestPlugin.Plugin.Stop();
            }
            catch (Exception e)
            {
                Resto.Front.Api.PluginContext.Log.Error(e.Message, e);
            }

            // откписывание от всех событий
            while (subscriptions.Any())
            {
                try
                {
                    // Pop removes the item before Dispose runs, so a Dispose that throws is logged
                    // once and the loop still moves on to the rest.
                    subscriptions.Pop().Dispose();
                }
                catch (Exception e)
                {
                    Resto.Front.Api.PluginContext.Log.Error(e.Message, e);
                }
            }
            
            // Runs after all disposals so that messages logged during shutdown are still flushed.
            Log.CloseAndFlush();
            
            Resto.Front.Api.PluginContext.Log.Info("Plugin stopped.");
        }
    }
}
