/*
 * Checks ApplicationReferenceManager.UpdateReferences on a FakeProject. Two xUnit assemblies are
 * copied into a temp distribution folder as the new references, and a predicate picks which
 * existing references may be replaced. Afterwards the test reads the project's reference list
 * directly: Vendor.Old is gone, System is kept, xunit.abstractions is added from its file, and the
 * main assembly's path depends on ShouldEnsureHintPaths. The LogService collects the log items,
 * and every one must be a success.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardEngine.Helpers;
using Xunit;

namespace Tests.WizardEngine
{
    public class ApplicationReferenceManagerTests
    {
        private class Product : ProductInfo
        {
            /// <summary>
            /// A minimal product; the null arguments are what this test gives the base class.
            /// </summary>
            public Product() : base("Test Product", "TEST", null, null, null) { }
        }

        private class Context : WizardContext
        {
            public Context(IProjectWrap project) : base(project, null) { }
            /// <summary>
            /// Returns the same Product instance for the context's whole life.
            /// </summary>
            public override ProductInfo ProductInfo { get; } = new Product();
        }

        /// <summary>
        /// The project references the main assembly by its strong name (resolved from the GAC), an
        /// old vendor assembly and System; the list asks for the main assembly and a new one, both
        /// as files of a distribution folder.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ReplacesTheChosenReferencesAndKeepsHintPathsWhenAsked(bool ensureHintPaths)
        {
            // A fresh folder per run; the finally block deletes it even when an assertion fails.
            var distribution = Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "engine-refs-" + Guid.NewGuid().ToString("N")));
            try
            {
                // FactAttribute lives in xunit.core, the main assembly name FakeProjectWrap
                // reports. xunit.abstractions is the newly added assembly.
                string main = Copy(typeof(FactAttribute).Assembly, distribution.FullName);
                string added = Copy(typeof(Xunit.Abstractions.ITest).Assembly, distribution.FullName);
                var mainName = AssemblyName.GetAssemblyName(main);
                // Formats the key token as lowercase hex, two digits per byte, the form a
                // strong-named reference reports.
                string token = string.Concat(mainName.GetPublicKeyToken().Select(b => b.ToString("x2")));

                var project = new FakeProject();
                var references = project.References;
                // No Path is given, so it stays "" and the reference is identified by name,
                // version and token only, as when resolved from the GAC.
                references.Items.Add(new FakeReference(references) { Name = mainName.Name, Version = mainName.Version.ToString(), PublicKeyToken = token });
                // Points at a file that is never created.
                references.Items.Add(new FakeReference(references) { Name = "Vendor.Old", Path = System.IO.Path.Combine(distribution.FullName, "old", "Vendor.Old.dll") });
                // Not matched by the predicate, so it must be left alone.
                references.Items.Add(new FakeReference(references) { Name = "System", Version = "4.0.0.0", PublicKeyToken = "b77a5c561934e089" });
                var context = new Context(new FakeProjectWrap(project)) { LogService = new LogService(null) };

                // The predicate accepts names starting with "Vendor." and the main name.
                // xunit.abstractions matches neither, yet it is added because it is in the new
                // list.
                var manager = new ApplicationReferenceManager(context, context.Project, new[] { main, added },
                    info => info.ReferenceName.StartsWith("Vendor.") || info.ReferenceName == mainName.Name)
                {
                    ShouldEnsureHintPaths = ensureHintPaths
                };
                manager.UpdateReferences();

                // ToDictionary throws on a repeated name, so this also checks that no reference
                // was added twice.
                var byName = references.Items.ToDictionary(r => r.Name, r => r.Path);
                Assert.Equal(new[] { "System", mainName.Name, "xunit.abstractions" }.OrderBy(n => n), byName.Keys.OrderBy(n => n));
                Assert.Equal(added, byName["xunit.abstractions"]);
                // Referenced by strong name, the main assembly is the one asked for; only the
                // hint path rule moves it to the distribution's file.
                Assert.Equal(ensureHintPaths ? main : "", byName[mainName.Name]);

                var log = ((LogService)context.LogService).LogItems;
                Assert.All(log, item => Assert.Equal(LogItemType.Success, item.LogItemType));
                Assert.Contains(log, item => item.Details.Contains("Vendor.Old"));
                // The added file's path is the whole Details text of its log item.
                Assert.Contains(log, item => item.Details == added);
            }
            finally
            {
                distribution.Delete(true);
            }
        }

        /// <summary>
        /// File.Copy throws if the target exists. Each run uses a new folder, so it never does.
        /// </summary>
        private static string Copy(Assembly assembly, string folder)
        {
            string target = System.IO.Path.Combine(folder, System.IO.Path.GetFileName(assembly.Location));
            File.Copy(assembly.Location, target);
            return target;
        }
    }
}
