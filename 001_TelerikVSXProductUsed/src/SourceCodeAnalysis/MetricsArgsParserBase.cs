/*
 * Template for parsers that turn a file into usage records. The public Parse checks the project
 * prerequisites and the file extension, reads the file, and passes its text to the subclass's
 * Parse(string). Prerequisite results are cached and cleared whenever the context raises
 * ProjectContextChanged, so the checks rerun only after the project changes. A failed check or a
 * missing file yields an empty array, never null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telerik.VSX.ProductUsed.ProjectAnalysis;
using Telerik.VSX.ProductUsed.System;

namespace Telerik.VSX.ProductUsed.SourceCodeAnalysis
{
    public abstract class MetricsArgsParserBase<TArgumentsType> where TArgumentsType : class
    {
        private readonly IEnumerable<IPrerequisite> projectPrerequisites;
        /// <summary>
        /// Null means not yet evaluated for the current project. True or false is the cached
        /// result.
        /// </summary>
        private bool? meetProjectPrerequisites;

        protected MetricsArgsParserBase(IEnumerable<IPrerequisite> projectPrerequisites, IProjectContext context, IFileSystem fileSystem)
        {
            this.projectPrerequisites = projectPrerequisites;
            this.ProjectContext = context;
            this.FileSystem = fileSystem;
            ProjectContext.ProjectContextChanged += Context_ProjectContextChanged;
        }

        /// <summary>
        /// Null or an empty list accepts every extension. Subclasses override this property to
        /// restrict which files are parsed.
        /// </summary>
        protected virtual IList<string> ValidDocumentExtensions => null;

        protected IProjectContext ProjectContext { get; set; }

        protected IFileSystem FileSystem { get; set; }

        public IList<TArgumentsType> Parse(FileInfo file)
        {
            // Prerequisites are evaluated before the extension, so the first call runs them even
            // when the file will be rejected.
            if (CheckMeetProjectPrerequisites() && CheckIsFileValid(file))
            {
                if (FileSystem.FileExists(file))
                {
                    string fileContent = FileSystem.ReadAllText(file);

                    return Parse(fileContent);
                }

                return new TArgumentsType[0];
            } 
            else
            {
                return new TArgumentsType[0];
            }
        }

        protected abstract IList<TArgumentsType> Parse(string content);

        protected virtual bool CheckIsFileValid(FileInfo file)
        {
            string fileExtension = FileSystem.GetFileExtension(file);
            return this.ValidDocumentExtensions == null || this.ValidDocumentExtensions.Count == 0 || this.ValidDocumentExtensions.Contains(fileExtension);
        }

        private bool CheckMeetProjectPrerequisites()
        {
            if (!meetProjectPrerequisites.HasValue)
            {
                // FirstOrDefault stops at the first failing prerequisite, and an empty list
                // passes.
                if (projectPrerequisites.FirstOrDefault(criterium => !criterium.Check()) != null)
                {
                    meetProjectPrerequisites = false;
                    return false;
                }

                meetProjectPrerequisites = true;
            }

            return meetProjectPrerequisites.Value;
        }

        private void Context_ProjectContextChanged(object sender, EventArgs e)
        {
            meetProjectPrerequisites = null;
        }
    }
}
