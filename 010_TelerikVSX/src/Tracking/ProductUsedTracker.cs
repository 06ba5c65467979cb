using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telerik.CallHome.OpenAPI.Model;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.ProductUsed.SourceCodeAnalysis;
using Telerik.VSX.ProjectListing;
using CallHomeClient = Telerik.CallHome.Shared.CallHome;

namespace Telerik.VSX.Tracking
{
    /// <summary>
    /// Scans the source files of every project that uses the product and posts the components
    /// and features found to the telemetry client. Each project folder is scanned once per session,
    /// whichever tracker comes to it first, since every scan reports all the products it finds;
    /// the session must be started.
    /// </summary>
    public class ProductUsedTracker : ITracker
    {
        /// <summary>
        /// Build output, package and tool folders hold no sources of the project.
        /// </summary>
        private static readonly string[] SkippedFolders = { "bin", "obj", "node_modules", ".vs", "packages" };

        private readonly ProjectSearcher projectSearcher;
        private readonly ISession session;
        private readonly CallHomeClient callHome;

        public ProductUsedTracker(ProjectSearcher projectSearcher, string productCode, ISession session)
            : this(projectSearcher, productCode, session, CallHomeClient.Instance)
        {
        }

        /// <param name="productCode">The product whose projects the searcher finds; the records
        /// carry the codes of the products their parsers recognise.</param>
        public ProductUsedTracker(ProjectSearcher projectSearcher, string productCode, ISession session, CallHomeClient callHome)
        {
            this.projectSearcher = projectSearcher;
            this.session = session;
            this.callHome = callHome;
        }

        public void Track()
        {
            if (!this.session.IsStarted)
            {
                return;
            }

            foreach (var project in this.projectSearcher.GetTelerikEnabledProjects())
            {
                var projectFolder = project.ProjectFolderPath;
                if (string.IsNullOrEmpty(projectFolder) || !Directory.Exists(projectFolder) || !this.session.TryMark(projectFolder))
                {
                    continue;
                }

                this.TrackProject(new DirectoryInfo(projectFolder));
            }
        }

        private void TrackProject(DirectoryInfo projectRoot)
        {
            var componentParser = ComponentsParserFarctory.Instance.GetComponentArgsParser(projectRoot);
            var featureParser = ComponentsParserFarctory.Instance.GetFeatureUsedArgsParser(projectRoot);

            var components = new List<ComponentUsedArgs>();
            var features = new List<FeatureUsedArgs>();
            foreach (var file in GetSourceFiles(projectRoot))
            {
                components.AddRange(componentParser.Parse(file));
                features.AddRange(featureParser.Parse(file));
            }

            // The posts are not awaited: tracking runs on a worker thread and its result is not
            // needed.
            if (components.Count > 0)
            {
                this.callHome.PostComponentUsedAsync(components.ToArray());
            }

            if (features.Count > 0)
            {
                this.callHome.PostFeatureUsedAsync(features.ToArray());
            }
        }

        private static IEnumerable<FileInfo> GetSourceFiles(DirectoryInfo folder)
        {
            foreach (var file in folder.GetFiles())
            {
                yield return file;
            }

            foreach (var subFolder in folder.GetDirectories().Where(d => !SkippedFolders.Contains(d.Name, StringComparer.OrdinalIgnoreCase)))
            {
                foreach (var file in GetSourceFiles(subFolder))
                {
                    yield return file;
                }
            }
        }
    }
}
