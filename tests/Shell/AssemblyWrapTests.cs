/*
 * Builds small assemblies on disk with reflection emit, inside a temporary folder made for each
 * test instance. It then checks what AssemblyWrap reads from a file path, from a full assembly
 * name and from a path with no file behind it. It also checks that AssemblyWrapFactory returns one
 * cached wrap per path until Invalidate clears the cache. Dispose deletes the folder with
 * everything the test saved in it.
 */
using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using Telerik.VSX.Internal;
using Telerik.VSX.Internal.Assembly;
using Xunit;

namespace Tests.Shell
{
    /// <summary>
    /// AssemblyWrap on assemblies made here: the name and version come from the file, the trial
    /// flag from its attributes, the target runtime from its mscorlib reference (006's
    /// AssemblyTargetRuntimeGetter).
    /// </summary>
    public class AssemblyWrapTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ShellTests", Guid.NewGuid().ToString("N"));

        public AssemblyWrapTests()
        {
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            // Cleanup is best effort: an IOException while deleting is swallowed, so leftover
            // files cannot fail a test that already passed.
            try { Directory.Delete(this.folder, true); } catch (IOException) { }
        }

        private string MakeAssembly(string name, string version, string configuration)
        {
            var assemblyName = new AssemblyName(name) { Version = new Version(version) };
            // Save access with the folder as the directory makes the Save call below write the
            // file there, so the path this method returns names a real file.
            var builder = AppDomain.CurrentDomain.DefineDynamicAssembly(assemblyName, AssemblyBuilderAccess.Save, this.folder);
            // A null configuration leaves the attribute off; the test passes "Trial" to get a
            // trial assembly and "Release" to get one that is not.
            if (configuration != null)
            {
                builder.SetCustomAttribute(new CustomAttributeBuilder(
                    typeof(AssemblyConfigurationAttribute).GetConstructor(new[] { typeof(string) }), new object[] { configuration }));
            }

            var module = builder.DefineDynamicModule(name, name + ".dll");
            module.DefineType(name + ".Marker", TypeAttributes.Public).CreateType();
            builder.Save(name + ".dll");
            return Path.Combine(this.folder, name + ".dll");
        }

        [Fact]
        public void ReadsNameVersionTrialAndRuntimeFromTheFile()
        {
            // Each name gets a GUID, so no two saved assemblies share an identity within the
            // process.
            var trialPath = this.MakeAssembly("Vendor.Controls.Trial" + Guid.NewGuid().ToString("N"), "2013.1.1020.40", "Trial");
            var devPath = this.MakeAssembly("Vendor.Controls.Dev" + Guid.NewGuid().ToString("N"), "2013.1.1020.40", "Release");

            var trial = new AssemblyWrap(trialPath);
            var dev = new AssemblyWrap(devPath);

            Assert.Equal(AssemblyWrapType.Path, trial.Type);
            Assert.True(trial.Valid);
            Assert.Equal(new Version("2013.1.1020.40"), trial.AssemblyName.Version);
            Assert.Equal(Path.GetFileNameWithoutExtension(trialPath), trial.AssemblyName.Name);
            Assert.True(trial.Trial);
            Assert.False(dev.Trial);
            // The emitted assembly references the mscorlib of the running runtime, and that
            // reference reads as the 4.0 target.
            Assert.Equal(TargetFrameworkConstants.Net40Version, dev.TargetRuntime);
            Assert.Equal(Path.GetFullPath(devPath), dev.PhysicalPath);
        }

        [Fact]
        public void FullNameIsCacheLoadInformationAndMissingFileIsInvalid()
        {
            var fullName = "Vendor.Controls, Version=2013.1.1020.40, Culture=neutral, PublicKeyToken=5bb2a467cbec794e";
            var byName = new AssemblyWrap(fullName);
            var missing = new AssemblyWrap(Path.Combine(this.folder, "Missing.dll"));

            Assert.False(AssemblyWrap.IsPath(fullName));
            Assert.Equal(AssemblyWrapType.Gac, byName.Type);
            // The same Type is checked against two members, so this passes only while Gac and
            // FullAssemblyName share one value; the version is parsed from the name string, while
            // Valid and Trial stay false.
            Assert.Equal(AssemblyWrapType.FullAssemblyName, byName.Type);
            Assert.Equal(new Version("2013.1.1020.40"), byName.AssemblyName.Version);
            Assert.False(byName.Valid);
            Assert.False(byName.Trial);

            // A path to no file keeps the path as LoadInformation but yields no AssemblyName and
            // the empty target framework.
            Assert.True(AssemblyWrap.IsPath(missing.LoadInformation));
            Assert.Null(missing.AssemblyName);
            Assert.False(missing.Valid);
            Assert.Equal(TargetFrameworkConstants.EmptyTargetFrameworkVersion, missing.TargetRuntime);
        }

        [Fact]
        public void FactoryKeepsOneWrapUntilInvalidated()
        {
            // The file need not exist: the factory keys wraps by path, returns the same wrap on
            // the second call and a new one after Invalidate.
            var path = Path.Combine(this.folder, "Any.dll");
            var first = AssemblyWrapFactory.Instance.GetAssembly(path);

            Assert.Same(first, AssemblyWrapFactory.Instance.GetAssembly(path));
            AssemblyWrapFactory.Instance.Invalidate();
            Assert.NotSame(first, AssemblyWrapFactory.Instance.GetAssembly(path));
        }
    }
}
