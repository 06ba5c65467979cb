/*
 * Checks SDK discovery, GAC path detection, the operating system name and type lookup. Small
 * in-file classes implement the operating system, GAC path and registry interfaces, and MakeSdks
 * fills a per-instance temporary folder with version-named folders that the real FileOperator
 * walks. TypeResolver is the exception: its shared instance keeps every assembly added to it for
 * the rest of the process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telerik.VSX.Internal;
using Telerik.VSX.Internal.FileSystem;
using Telerik.VSX.Internal.OperatingSystem;
using Telerik.VSX.Internal.Registry;
using Xunit;

namespace Tests.Shell
{
    /// <summary>
    /// The rules of 006's DotNetCoreSdkLocator and TypeResolver and of 013's GacPathDetector and
    /// OperatingSystem, over the file operator and made-up folders.
    /// </summary>
    public class InternalRulesTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ShellTests", Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // No constructor creates the folder; a test that never calls MakeSdks makes Delete
            // throw DirectoryNotFoundException, an IOException, which is swallowed as well.
            try { Directory.Delete(this.folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// Only the two Program Files paths vary; each test sets them through these fields, and the
        /// two getters hand them to the SDK locator.
        /// </summary>
        private class FixedOperatingSystem : IOperatingSystem
        {
            public string ProgramFiles;
            public string ProgramFilesX86;
            public string Name => "Test OS";
            public Version Version => new Version(10, 0);
            public string ServicePack => string.Empty;
            public string Architecture => "64-bit";
            public string GetProgramFilesPath() => this.ProgramFiles;
            public string GetProgramFilesx86Path() => this.ProgramFilesX86;
        }

        private class FixedGacPaths : IGacPathProvider
        {
            public IEnumerable<string> Paths;
            public IEnumerable<string> GetPaths() => this.Paths;
        }

        /// <summary>
        /// Values are keyed as the key path and the value name joined by "|"; GetValue answers null
        /// for any pair not put in, and the other members do nothing.
        /// </summary>
        private class ValuesRegistry : IRegistryOperator
        {
            public Dictionary<string, object> Values = new Dictionary<string, object>();
            public IList<string> GetSubKeyNames(string registryKeyPath) => new string[0];
            public void CreateSubKey(string registryKeyPath) { }
            public void DeleteSubKey(string subkey, string registryKeyPath) { }
            public object GetValue(string registryKeyPath, string valueName)
            {
                object value;
                return this.Values.TryGetValue(registryKeyPath + "|" + valueName, out value) ? value : null;
            }
            public void SetValue(string registryKeyPath, string valueName, int value) { }
            public void SetValue(string registryKeyPath, string valueName, string value) { }
            public IRegistryKey OpenSubKey(string name, bool writable) => null;
        }

        private string MakeSdks(string programFiles, params string[] versions)
        {
            // The locator looks in <Program Files>\dotnet\sdk\ (one folder name on this file system).
            var sdkFolder = Path.Combine(this.folder, programFiles, @"dotnet\sdk\");
            foreach (var version in versions)
            {
                Directory.CreateDirectory(Path.Combine(sdkFolder, version));
            }

            // Returns the Program Files root, not the sdk folder, because that root is what the
            // operating system object hands to the locator.
            return Path.Combine(this.folder, programFiles);
        }

        [Fact]
        public void SdkLocatorMergesBothProgramFilesFoldersAndSkipsNonVersionFolders()
        {
            var os = new FixedOperatingSystem
            {
                ProgramFiles = this.MakeSdks("pf", "6.0.100", "8.0.200", "NuGetFallbackFolder"),
                ProgramFilesX86 = this.MakeSdks("pf86", "6.0.100", "3.1.426")
            };

            var locator = new DotNetCoreSdkLocator(new FileOperator(), os);

            // Three keys result: NuGetFallbackFolder is dropped, and 6.0.100, found under both
            // roots, appears once; the keys are sorted so the check does not depend on dictionary
            // order.
            Assert.Equal(new[] { "3.1.426", "6.0.100", "8.0.200" }, locator.Sdks.Keys.OrderBy(k => k).ToArray());
            // The duplicate 6.0.100 resolves to the pf copy, so the first Program Files folder
            // wins.
            Assert.StartsWith(Path.Combine(this.folder, "pf"), locator.Sdks["6.0.100"]);
            // "6." selects only 6.0.100, "3.1" counts as installed through 3.1.426, and "7."
            // matches nothing.
            Assert.Equal(new[] { "6.0.100" }, locator.GetSdks("6.").Keys.ToArray());
            Assert.True(locator.CheckSdkVersionInstalled("3.1"));
            Assert.False(locator.CheckSdkVersionInstalled("7."));
        }

        [Fact]
        public void SdkLocatorWithoutDotnetFoldersFindsNone()
        {
            // A Program Files folder that does not exist and a null x86 path add nothing, leaving
            // the SDK map empty rather than throwing.
            var os = new FixedOperatingSystem { ProgramFiles = Path.Combine(this.folder, "none"), ProgramFilesX86 = null };

            Assert.Empty(new DotNetCoreSdkLocator(new FileOperator(), os).Sdks);
        }

        [Fact]
        public void GacDetectorMatchesPathsAndCodeBasesUnderACacheFolder()
        {
            // The cache folder is only named, never created, so the detector decides from the path
            // text alone.
            var gac = Path.Combine(this.folder, "Microsoft.NET", "assembly");
            var detector = new FixedGacPaths { Paths = new[] { gac } };

            var inGac = Path.Combine(gac, "GAC_MSIL", "Vendor.Controls", "Vendor.Controls.dll");
            Assert.True(new GacPathDetector(inGac, detector).IsGacBased());
            // A file URI of the same path, the form a code base takes, also counts as under the
            // cache.
            Assert.True(new GacPathDetector(new Uri(inGac).AbsoluteUri, detector).IsGacBased());
            Assert.False(new GacPathDetector(Path.Combine(this.folder, "lib", "Vendor.Controls.dll"), detector).IsGacBased());
            Assert.False(new GacPathDetector(inGac, new FixedGacPaths { Paths = new string[0] }).IsGacBased());
        }

        [Fact]
        public void OperatingSystemNameComesFromTheRegistryAndIsRequired()
        {
            var registry = new ValuesRegistry();
            // With no ProductName value stored, the Name getter throws instead of returning null.
            Assert.Throws<InvalidOperationException>(() => new Telerik.VSX.Internal.OperatingSystem.OperatingSystem(registry).Name);

            registry.Values[@"SOFTWARE\Microsoft\Windows NT\CurrentVersion|ProductName"] = "Windows 10 Pro";
            Assert.Equal("Windows 10 Pro", new Telerik.VSX.Internal.OperatingSystem.OperatingSystem(registry).Name);
        }

        [Fact]
        public void TypeResolverFindsTypesInRegisteredAssemblies()
        {
            Assert.Equal(typeof(FileOperator), TypeResolver.GetTypeFromString("Telerik.VSX.Internal.FileSystem.FileOperator"));
            // The test assembly is not searched until it is added; because TypeResolver.Instance
            // is shared, this check holds only if no earlier test in the process added it.
            Assert.Null(TypeResolver.GetTypeFromString("Tests.Shell.InternalRulesTests"));

            TypeResolver.Instance.SafeAddAssembly(typeof(InternalRulesTests).Assembly);
            // Adding the same assembly twice leaves it listed once, as the count below checks.
            TypeResolver.Instance.SafeAddAssembly(typeof(InternalRulesTests).Assembly);

            Assert.Equal(typeof(InternalRulesTests), TypeResolver.GetTypeFromString("Tests.Shell.InternalRulesTests"));
            Assert.Equal(1, TypeResolver.Instance.SearchedAssebmlies.Count(a => a == typeof(InternalRulesTests).Assembly));
            Assert.Equal(typeof(int), TypeResolver.GetTypeFromTypeCode(TypeCode.Int32));
        }
    }
}
