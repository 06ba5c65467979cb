using System;
using System.IO;
using Telerik.VSX.WebServices;
using Xunit;

namespace Tests.WebServices
{
    /// <summary>
    /// Starts the stand-in of the vendor's services on a free port of 127.0.0.1, serving a release
    /// folder made here, and points the services configuration at it before any client is built.
    /// </summary>
    public sealed class ServicesFixture : IDisposable
    {
        public const string ProductCode = "RCWF";
        public const string LatestVersion = "2024.1.312";
        public const string LatestFileName = "UI.WinForms.2024.1.312.zip";

        public ServicesFixture()
        {
            this.ReleasesFolder = Path.Combine(Path.GetTempPath(), "vsx-releases-" + Guid.NewGuid().ToString("N"));
            AddRelease("2023.3.1010", "UI.WinForms.2023.3.1010.zip");
            AddRelease(LatestVersion, LatestFileName);
            AddRelease("2024.2.100-beta", "UI.WinForms.2024.2.100.zip");

            this.Server = new ServicesServer.Server(this.ReleasesFolder, 0, null);
            this.Server.Start();
            Environment.SetEnvironmentVariable(ServiceConfigurationReader.BaseUrlEnvironmentVariable, this.Server.BaseUrl.AbsoluteUri);
        }

        public string ReleasesFolder { get; private set; }

        public ServicesServer.Server Server { get; private set; }

        public void Dispose()
        {
            this.Server.Dispose();
            Directory.Delete(this.ReleasesFolder, true);
        }

        private void AddRelease(string version, string fileName)
        {
            var folder = Directory.CreateDirectory(Path.Combine(this.ReleasesFolder, ProductCode, version)).FullName;
            File.WriteAllText(Path.Combine(folder, fileName), version);
        }
    }

    /// <summary>
    /// The services stand-in's tests run in the package's collection, which holds this fixture
    /// too: the services client (ProductsService.Instance) takes the stand-in's address once per
    /// process, and the package's solution-open notifications ask the same stand-in.
    /// </summary>
    public static class ServicesCollection
    {
        public const string Name = "Package";
    }
}
