using System;
using Telerik.VSX.WebServices;

namespace Telerik.VSX.LatesVersionProcessing.ProductVersionService
{
    /// <summary>
    /// Builds the product-version client on the address of the services configuration.
    /// </summary>
    public static class ProductVersionServiceBuilder
    {
        private const string ServicesConfigResourceId = "Telerik.VSX.WebServices.DownloadsService.config";
        private const string EndpointKey = "product_version_service_endpoint";

        public static ProductVersionServiceClient CreateProductVersionServiceClient()
        {
            var settings = new ServiceConfigurationReader(ServicesConfigResourceId).LoadConfiguration().AppSettings.Settings;
            return new ProductVersionServiceClient(new Uri(settings[EndpointKey].Value));
        }
    }
}
