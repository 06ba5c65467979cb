using System;
using System.Configuration;
using System.IO;

namespace Telerik.VSX.WebServices
{
    /// <summary>
    /// Loads a .config file embedded as a resource of this assembly. Each appSettings value may name
    /// the base address of the services as {services_base_url}; it is replaced by the
    /// services_base_url setting, or by the VSX_SERVICES_URL environment variable when that is set.
    /// </summary>
    public class ServiceConfigurationReader
    {
        public const string BaseUrlEnvironmentVariable = "VSX_SERVICES_URL";
        private const string BaseUrlKey = "services_base_url";
        private const string BaseUrlToken = "{services_base_url}";

        private readonly string resourceId;

        public ServiceConfigurationReader(string resourceId)
        {
            this.resourceId = resourceId;
        }

        /// <summary>
        /// Throws InvalidOperationException when the resource is missing.
        /// </summary>
        public Configuration LoadConfiguration()
        {
            var configFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".config");
            try
            {
                using (var resource = typeof(ServiceConfigurationReader).Assembly.GetManifestResourceStream(this.resourceId))
                {
                    if (resource == null)
                    {
                        throw new InvalidOperationException("Missing configuration resource " + this.resourceId);
                    }

                    using (var file = File.Create(configFile))
                    {
                        resource.CopyTo(file);
                    }
                }

                var fileMap = new ExeConfigurationFileMap { ExeConfigFilename = configFile };
                var configuration = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
                this.ExpandBaseUrl(configuration.AppSettings.Settings);
                return configuration;
            }
            finally
            {
                File.Delete(configFile);
            }
        }

        private void ExpandBaseUrl(KeyValueConfigurationCollection settings)
        {
            var baseUrl = Environment.GetEnvironmentVariable(BaseUrlEnvironmentVariable);
            if (string.IsNullOrEmpty(baseUrl))
            {
                var baseUrlSetting = settings[BaseUrlKey];
                baseUrl = baseUrlSetting == null ? string.Empty : baseUrlSetting.Value;
            }

            if (!baseUrl.EndsWith("/"))
            {
                baseUrl += "/";
            }

            foreach (KeyValueConfigurationElement setting in settings)
            {
                if (setting.Value != null)
                {
                    setting.Value = setting.Value.Replace(BaseUrlToken, baseUrl);
                }
            }
        }
    }
}
