using System.Collections.Generic;
using System.IO;
using Telerik.VSX.Helpers;
using Telerik.VSX.TextTemplating.Configuration;
using Telerik.WizardFramework;
using FileInfo = Telerik.VSX.TextTemplating.Configuration.FileInfo;

namespace Telerik.VSX.TextTemplating
{
    /// <summary>
    /// Runs every configured file through the text template processor, with the action's
    /// arguments as the template parameters. The source paths must already be resolved
    /// (FileInfo.SetBaseFolder).
    /// </summary>
    public class TemplateUnfolder : ITemplateUnfolder
    {
        private readonly IList<FileInfo> files;
        private readonly IPropertyDataDictionary arguments;

        public TemplateUnfolder(IList<FileInfo> files, IPropertyDataDictionary arguments)
        {
            this.files = files;
            this.arguments = arguments;
        }

        public IDictionary<FileInfo, IUnfoldedFile> UnfoldTemplateFiles()
        {
            var result = new Dictionary<FileInfo, IUnfoldedFile>();
            var parameters = new Dictionary<string, PropertyData>(this.arguments);

            foreach (FileInfo file in this.files)
            {
                string content = TemplateProcessor.ProcessTemplate(file.FullSourcePath, parameters, new string[0], new string[0]);
                result[file] = new UnfoldedFile(content);
            }

            return result;
        }

        /// <summary>
        /// The text a template produced, written as is.
        /// </summary>
        private class UnfoldedFile : IUnfoldedFile
        {
            private readonly string content;

            public UnfoldedFile(string content)
            {
                this.content = content;
            }

            public void Save(string path)
            {
                File.WriteAllText(path, this.content);
            }
        }
    }
}
