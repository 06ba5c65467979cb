/*
 * Base for scanning editor documents for widget components. It remembers which documents were
 * already searched, keyed by full path, and filters documents by extension against a set that each
 * subclass supplies. It also gives subclasses a helper that reads a document's whole text;
 * subclasses implement FindComponents.
 */
using System.Collections.Generic;
using EnvDTE;

namespace Telerik.VSX.Tracking
{
    public abstract class TrackedDocumentsManager<T>
        where T : WidgetComponent
    {
        private HashSet<string> searchedDocuments;

        public TrackedDocumentsManager()
        {
            this.searchedDocuments = new HashSet<string>();
        }

        public abstract HashSet<string> SupportedDocumentExtensions { get; }

        public void MarkDocumentAsSearched(Document document)
        {
            this.searchedDocuments.Add(document.FullName);
        }

        public void ClearSearchedDocuments()
        {
            this.searchedDocuments.Clear();
        }

        public bool IsDocumentSearched(Document document)
        {
            return this.searchedDocuments.Contains(document.FullName);
        }

        public bool IsValidFile(Document document)
        {
            string extension = this.GetDocumentExtension(document);
            // The extension is compared without the dot and with the set's own comparer, so case
            // matters unless the subclass's set ignores it.
            return this.SupportedDocumentExtensions.Contains(extension);
        }

        public abstract HashSet<T> FindComponents(Document document);

        protected virtual string GetDocumentContent(Document document)
        {
            var textDocument = (TextDocument)document.Object("TextDocument");
            EditPoint textToFormat = textDocument.StartPoint.CreateEditPoint();
            return textToFormat.GetText(textDocument.EndPoint);
        }

        protected virtual string GetDocumentExtension(Document document)
        {
            // Takes the text after the last dot, so "Index.cshtml" gives "cshtml". A name with no
            // dot returns whole, because LastIndexOf gives -1.
            return document.Name.Substring(document.Name.LastIndexOf('.') + 1);
        }
    }
}
