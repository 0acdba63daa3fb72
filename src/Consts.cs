namespace Plugin
{
    public static class Consts
    {
        // всем новым плагинам, загружаемым на кассы, необходимо будет получать у поставщика приложения лицензию
        public const int PluginLicenseModuleId = 21016318;
        
        /// <summary>
        /// Used both as the Sentry DSN and, via ReleaseVersion below, as the release tag.
        /// </summary>
        public const string SentryDsn = "https://SENTRY_PUBLIC_KEY@sentry.example/41";
        
        public const string ElkUrl = "https://logs.example";

        /// <summary>
        /// Sent as Sentry release and as a log property; change it with each build.
        /// </summary>
        public const string ReleaseVersion = "0.1.70.2";
        
        public const string ReleaseType = "dev";

        public const string ProjectName = "%plugin_project_name%";

        public const string SourceName = "plugin";

        public const string PluginName = "TestPlugin";
    }
}
