/*
 * Talks to the local services server that ServicesFixture starts, shared through the xUnit
 * collection so that ProductsService.Instance points at it. The first test expects the newest
 * non-beta release, its single file, and a download location whose content is the version text.
 * The second signs in and expects no releases and a refused licence.
 */
using System;
using System.Net;
using Telerik.VSX.WebServices;
using Xunit;

namespace Tests.WebServices
{
    /// <summary>
    /// xUnit hands every class in the collection the same ServicesFixture instance through the
    /// constructor.
    /// </summary>
    [Collection(ServicesCollection.Name)]
    public class ProductsServiceTests
    {
        private readonly ServicesFixture services;

        public ProductsServiceTests(ServicesFixture services)
        {
            this.services = services;
        }

        [Fact]
        public void LatestPublicReleaseAndItsFileComeFromTheServedFolder()
        {
            var release = ProductsService.Instance.GetLatestVersion(ServicesFixture.ProductCode, false, false);

            Assert.Equal(ServicesFixture.LatestVersion, release.Version.SemanticVersion);
            var file = Assert.Single(release.Files);
            Assert.Equal(ServicesFixture.LatestFileName, file.Name);

            var location = ProductsService.Instance.GetFileDownloadLocation(file.Name, file.Hash);
            using (var client = new WebClient())
            {
                // The fixture writes each release file with its version as content, so the
                // download returns the latest version text.
                Assert.Equal(ServicesFixture.LatestVersion, client.DownloadString(location));
            }

            // A beta is offered only when asked for.
            Assert.Equal("2024.2.100", ProductsService.Instance.GetLatestVersion(ServicesFixture.ProductCode, false, true).Version.SemanticVersion);
        }

        [Fact]
        public void LicensingIsRefusedAfterSignIn()
        {
            ProductsService.Instance.SetCurrentUser("user@example.com", "secret");

            // For the signed-in user the product has no releases, and CreateLicense throws with a
            // message naming the missing licence.
            Assert.Empty(ProductsService.Instance.GetReleases(ServicesFixture.ProductCode));
            var error = Assert.Throws<ProductsServiceException>(() => ProductsService.Instance.CreateLicense(Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid()));
            Assert.Contains("no licence", error.Message);

            // An empty password is not signed in.
            Assert.Throws<ProductsServiceException>(() => ProductsService.Instance.SetCurrentUser("user@example.com", string.Empty));
        }
    }
}
