/*
 * Makes distribution folders on disk by emitting a small assembly with Reflection.Emit into
 * <root>/<folder>/Bin40 and hands them to TestTokenFactory, whose search info looks for that
 * assembly name in Bin40 folders. The tests then read the emitted assembly's version and its
 * AssemblyConfigurationAttribute back from the tokens. xUnit builds a new instance of the class
 * per test, so each test gets its own temp root and its own GUID-suffixed assembly name. Dispose
 * removes the root afterwards.
 */
using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.Internal.Assembly;
using Xunit;

namespace Tests.Vsx
{
    /// <summary>
    /// DistributionTokenFactory on distribution folders made here: a folder counts when it holds
    /// the identifier assembly, whose version and licence make the token.
    /// </summary>
    public class DistributionTokenFactoryTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "VsxTests", Guid.NewGuid().ToString("N"));
        /// <summary>
        /// A distinct name per instance, so assemblies emitted by different tests never share an
        /// identity.
        /// </summary>
        private readonly string identifierName = "Vendor.Controls" + Guid.NewGuid().ToString("N");

        public DistributionTokenFactoryTests()
        {
            Directory.CreateDirectory(this.root);
        }

        public void Dispose()
        {
            // Deletion errors are swallowed so that a leftover folder does not turn into a test
            // failure at cleanup.
            try { Directory.Delete(this.root, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
        }

        /// <summary>
        /// Returns the Bin40 folder, not its parent. The configuration text goes into
        /// AssemblyConfigurationAttribute, which the tests map to a licence: "Trial" gives Trial
        /// and "Release" gives Commercial.
        /// </summary>
        private string MakeDistribution(string folderName, string version, string configuration)
        {
            var folder = Path.Combine(this.root, folderName, "Bin40");
            Directory.CreateDirectory(folder);
            var assemblyName = new AssemblyName(this.identifierName) { Version = new Version(version) };
            // Save access with a directory, so the later Save call writes the dll into that folder
            // rather than the working directory.
            var builder = AppDomain.CurrentDomain.DefineDynamicAssembly(assemblyName, AssemblyBuilderAccess.Save, folder);
            builder.SetCustomAttribute(new CustomAttributeBuilder(
                typeof(AssemblyConfigurationAttribute).GetConstructor(new[] { typeof(string) }), new object[] { configuration }));
            // The module's file name equals the name later given to Save, so manifest and module
            // end up in one dll named after the identifier.
            var module = builder.DefineDynamicModule(this.identifierName, this.identifierName + ".dll");
            module.DefineType(this.identifierName + ".Marker", TypeAttributes.Public).CreateType();
            builder.Save(this.identifierName + ".dll");
            return folder;
        }

        private TestTokenFactory CreateFactory()
        {
            var searchInfo = new DistributionSearchInfo();
            // Bin40 matches the subfolder MakeDistribution creates, and the identifier name
            // matches the emitted assembly. If either differed, no folder made here would qualify.
            searchInfo.BinaryFileFolderNames.Add("Bin40");
            searchInfo.DistributionIdentifierAssemblyNames.Add(this.identifierName);
            return new TestTokenFactory(searchInfo);
        }

        [Fact]
        public void CustomTokenComesFromTheFolderOrAFileInItAndTakesVersionAndLicenceFromTheAssembly()
        {
            var folder = this.MakeDistribution("Trial", "2020.1.218.40", "Trial");
            var factory = this.CreateFactory();

            // The factory accepts both the folder and the dll inside it. Both give the same load
            // information, the dll path.
            var fromFolder = factory.CreateCustomDistributionToken(folder);
            var fromFile = factory.CreateCustomDistributionToken(Path.Combine(folder, this.identifierName + ".dll"));

            Assert.NotNull(fromFolder);
            Assert.Equal(DistributionKind.Custom, fromFolder.Kind);
            Assert.Equal(DistributionConfiguration.Trial, fromFolder.Configuration);
            Assert.Equal(new Version("2020.1.218.40"), fromFolder.Version);
            // A custom token is titled by its folder path, not by the GetDistributionTitle
            // override that the install token uses.
            Assert.Equal(folder, fromFolder.Title);
            Assert.Equal(Path.Combine(folder, this.identifierName + ".dll"), fromFolder.GetLoadInformation());
            // No distribution.xml exists in this folder, so the token is not solution based.
            Assert.False(fromFolder.IsSolutionBased);
            Assert.NotNull(fromFile);
            Assert.Equal(fromFolder.GetLoadInformation(), fromFile.GetLoadInformation());
            Assert.True(fromFolder.IsCompatible(fromFile));
        }

        [Fact]
        public void FoldersWithoutTheIdentifierAssemblyOrMissingGiveNoCustomToken()
        {
            // This folder holds a dll with another name and text for content, so it has no
            // identifier assembly. The factory gives null for it and for a folder that does not
            // exist, rather than throwing.
            var empty = Path.Combine(this.root, "Empty");
            Directory.CreateDirectory(empty);
            File.WriteAllText(Path.Combine(empty, "Other.dll"), "not an assembly");
            var factory = this.CreateFactory();

            Assert.Null(factory.CreateCustomDistributionToken(empty));
            Assert.Null(factory.CreateCustomDistributionToken(Path.Combine(this.root, "Missing")));
        }

        [Fact]
        public void InstallAndDownloadTokensAreTitledByTheProductAndSolutionBasedWithADefinitionFile()
        {
            var folder = this.MakeDistribution("Dev", "2019.3.1023.40", "Release");
            var factory = this.CreateFactory();

            var installed = factory.CreateInstallationDistributionToken(folder);
            var downloaded = factory.CreateDownloadDistributionToken(folder);
            // The definition file is written after both tokens exist, yet IsSolutionBased below is
            // true, so the property reflects the folder when it is read, not when the token was
            // made.
            File.WriteAllText(Path.Combine(folder, "distribution.xml"), "<Distribution />");

            Assert.Equal(DistributionKind.InstallFolder, installed.Kind);
            Assert.Equal(DistributionKind.Download, downloaded.Kind);
            Assert.Equal(DistributionConfiguration.Commercial, installed.Configuration);
            // The title follows the override's format: name, assembly version, kind,
            // configuration.
            Assert.Equal("Controls 2019.3.1023.40 InstallFolder Commercial", installed.Title);
            Assert.Equal("Controls", installed.Name);
            Assert.True(installed.IsSolutionBased);
            // An install token and a download token of the same assembly count as compatible.
            Assert.True(installed.IsCompatible(downloaded));
        }

        /// <summary>
        /// Supplies the product name and title format the base factory asks for; every other
        /// behaviour seen in the tests is the base class's own.
        /// </summary>
        private class TestTokenFactory : DistributionTokenFactory
        {
            public TestTokenFactory(DistributionSearchInfo searchInfo)
                : base(searchInfo)
            {
            }

            protected override string DistributionName
            {
                get { return "Controls"; }
            }

            protected override string GetDistributionTitle(AssemblyWrap assemblyWrap, DistributionKind kind, DistributionConfiguration configuration)
            {
                // E.g. "Controls 2019.3.1023.40 InstallFolder Commercial" for the install token of
                // the third test.
                return string.Format("{0} {1} {2} {3}", this.DistributionName, assemblyWrap.AssemblyName.Version, kind, configuration);
            }
        }
    }
}
