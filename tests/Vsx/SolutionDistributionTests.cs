/*
 * Lays out a temp tree with a solution folder, Shop, and a binaries folder, Install/Bin40. The
 * binaries folder holds an emitted main assembly of version 2020.1.218.40 and a plain-text
 * Vendor.Themes.dll. CreateManager builds a new SolutionStorage, SolutionDistributionsContext and
 * SolutionReferenceManager on each call, so state passes between steps only through the files
 * under Shop: the copy in lib/<version> and its distribution.xml. Two project ids take references
 * from the copy and then give them back one at a time, and the test checks that the copy outlives
 * the first release but not the second.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using Moq;
using Telerik.VSX.DistributionListing.Serialization;
using Telerik.VSX.Internal.Assembly;
using Telerik.VSX.ProjectConfigurators;
using Telerik.VSX.SolutionManagement;
using Telerik.VSX.WizardEngine.Helpers;
using Xunit;

namespace Tests.Vsx
{
    /// <summary>
    /// A distribution copied beside a solution: the projects' references move into the copy, the
    /// copy records which projects use it, and it goes once no project does.
    /// </summary>
    public class SolutionDistributionTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "VsxTests", Guid.NewGuid().ToString("N"));
        private readonly string solutionFolder;
        private readonly string sourceFolder;
        /// <summary>
        /// The GUID suffix keeps each test's emitted assembly name distinct.
        /// </summary>
        private readonly string mainAssemblyName = "Vendor.Controls" + Guid.NewGuid().ToString("N");

        public SolutionDistributionTests()
        {
            this.solutionFolder = Path.Combine(this.root, "Shop");
            this.sourceFolder = Path.Combine(this.root, "Install", "Bin40");
            Directory.CreateDirectory(this.solutionFolder);
            Directory.CreateDirectory(this.sourceFolder);
        }

        public void Dispose()
        {
            try { Directory.Delete(this.root, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
        }

        private string MakeMainAssembly()
        {
            // This version names the copy's folder: lib/2020.1.218.40 under the solution folder.
            var builder = AppDomain.CurrentDomain.DefineDynamicAssembly(
                new AssemblyName(this.mainAssemblyName) { Version = new Version("2020.1.218.40") }, AssemblyBuilderAccess.Save, this.sourceFolder);
            var module = builder.DefineDynamicModule(this.mainAssemblyName, this.mainAssemblyName + ".dll");
            module.DefineType(this.mainAssemblyName + ".Marker", TypeAttributes.Public).CreateType();
            builder.Save(this.mainAssemblyName + ".dll");
            // Not an assembly. It is copied as is, which the test checks by reading "theme" back
            // from the copy.
            File.WriteAllText(Path.Combine(this.sourceFolder, "Vendor.Themes.dll"), "theme");
            return Path.Combine(this.sourceFolder, this.mainAssemblyName + ".dll");
        }

        private SolutionReferenceManager CreateManager(out SolutionDistributionsContext context)
        {
            var storage = new SolutionStorage(this.solutionFolder);
            // The log service is a loose Moq mock, so calls on it do nothing.
            context = new SolutionDistributionsContext(storage, new SolutionDistributionOperator(), new Mock<ILogService>().Object, DistributionInfo.Empty);
            return new SolutionReferenceManager(storage, context);
        }

        [Fact]
        public void ReferencesMoveIntoTheCopyWhichOutlivesOneProjectButNotTheLast()
        {
            var mainPath = this.MakeMainAssembly();
            var root = new AssemblyWrap(mainPath);
            var first = Guid.NewGuid();
            var second = Guid.NewGuid();
            var copyFolder = Path.Combine(this.solutionFolder, "lib", "2020.1.218.40");
            // Two files from the binaries folder and one bare assembly name. The result lines up
            // index by index: file paths point into the copy, and the bare name comes back
            // unchanged.
            var references = new List<string> { mainPath, Path.Combine(this.sourceFolder, "Vendor.Themes.dll"), "System.Windows.Forms" };

            SolutionDistributionsContext context;
            var moved = this.CreateManager(out context).CreateSolutionBasedReferences(root, references, DistributionInfo.Empty, first);
            // The second project reuses the same copy, so both ids end up in one distribution.xml.
            this.CreateManager(out context).CreateSolutionBasedReferences(root, references, DistributionInfo.Empty, second);

            Assert.Equal(Path.Combine(copyFolder, this.mainAssemblyName + ".dll"), moved[0]);
            Assert.Equal(Path.Combine(copyFolder, "Vendor.Themes.dll"), moved[1]);
            Assert.Equal("System.Windows.Forms", moved[2]);
            Assert.True(File.Exists(moved[0]));
            Assert.Equal("theme", File.ReadAllText(moved[1]));
            var definition = File.ReadAllText(Path.Combine(copyFolder, "distribution.xml"));
            Assert.Contains(first.ToString(), definition);
            Assert.Contains(second.ToString(), definition);

            // Cleaning, RemoveUnusedDistributions and SaveChanges run on the manager and context
            // from the same CreateManager call. The second id still uses the copy, so the folder
            // stays and only the first id leaves the definition.
            this.CreateManager(out context).CleanSolutionReferenceDependencies(first);
            context.RemoveUnusedDistributions();
            context.SaveChanges();
            Assert.True(Directory.Exists(copyFolder));
            Assert.DoesNotContain(first.ToString(), File.ReadAllText(Path.Combine(copyFolder, "distribution.xml")));

            // With no project left, removal deletes the whole copy folder.
            this.CreateManager(out context).CleanSolutionReferenceDependencies(second);
            context.RemoveUnusedDistributions();
            context.SaveChanges();
            Assert.False(Directory.Exists(copyFolder));
        }
    }
}
