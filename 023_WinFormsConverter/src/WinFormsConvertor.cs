using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.FindSymbols;
using Microsoft.CodeAnalysis.Formatting;
using Microsoft.CodeAnalysis.MSBuild;
using CS = Microsoft.CodeAnalysis.CSharp.Syntax;
using VB = Microsoft.CodeAnalysis.VisualBasic.Syntax;

namespace WinFormsConverter
{
    /// <summary>
    /// Converts the C# and Visual Basic documents of a solution from the standard WinForms
    /// controls to the suite's controls: every rewriter runs over every document, each pass with a
    /// fresh semantic model of the document as the passes before it left it.
    /// </summary>
    public class WinFormsConvertor : INodeProvider
    {
        private static readonly SymbolDisplayFormat fullyQialifiedDisplayFormat = new SymbolDisplayFormat(
            SymbolDisplayGlobalNamespaceStyle.Omitted,
            SymbolDisplayTypeQualificationStyle.NameAndContainingTypesAndNamespaces);

        private static readonly string[] addMethods = new[] { "Add", "AddRange", "Insert" };

        private Solution solution;
        private DocumentId documentId;
        private SemanticModel model;

        /// <summary>
        /// Loads the mapping file that ships beside the assembly (its original folder, also when
        /// the assembly runs from a shadow copy).
        /// </summary>
        public WinFormsConvertor()
            : this(Path.Combine(Path.GetDirectoryName(new Uri(typeof(WinFormsConvertor).Assembly.CodeBase).LocalPath), NodeLoader.MappingFileName))
        {
        }

        public WinFormsConvertor(string mappingFile)
        {
            this.RootNode = NodeLoader.Load(mappingFile);
            this.EventsMap = new List<Tuple<string, string, string>>();
        }

        public event DocumentConverting DocumentConverting;
        public event DocumentConverted DocumentConverted;
        public event SolutionConverted SolutionConverted;

        public Node RootNode { get; }

        /// <summary>
        /// Handlers to wire in the constructor of a Visual Basic class: (class name, event
        /// expression, handler name), filled by AddHandlerRewriterVB.
        /// </summary>
        public List<Tuple<string, string, string>> EventsMap { get; }

        /// <summary>
        /// Converts the solution and writes the changed documents.
        /// </summary>
        public Task ConvertSolution(string slnPath)
        {
            return this.ConvertSolutionCore(slnPath, true);
        }

        /// <summary>
        /// Converts the solution for the wizard, which writes the documents itself from
        /// DocumentConverted.
        /// </summary>
        public Task ConvertSolutionFromVSX(string slnPath)
        {
            return this.ConvertSolutionCore(slnPath, false);
        }

        public async Task<int> GetNumberOfDocuments(string slnPath)
        {
            using (var workspace = CreateWorkspace())
            {
                var openedSolution = await workspace.OpenSolutionAsync(slnPath).ConfigureAwait(false);
                return GetDocumentsToConvert(openedSolution).Count();
            }
        }

        /// <summary>
        /// Converts the documents of an opened solution one after the other; each document is
        /// converted against the solution as the documents before it left it.
        /// </summary>
        private async Task ConvertAsync(Solution openedSolution, bool writeFiles)
        {
            this.solution = openedSolution;
            foreach (var id in GetDocumentsToConvert(openedSolution).Select(d => d.Id).ToList())
            {
                var document = this.solution.GetDocument(id);
                var converting = new DocumentConvertingCancelEventArgs(document.FilePath);
                this.DocumentConverting?.Invoke(this, converting);
                if (converting.Cancel)
                {
                    continue;
                }

                var oldText = await document.GetTextAsync();
                var logger = new DocumentLogger();
                var newText = await this.ConvertDocumentAsync(id, logger);
                if (writeFiles && newText != oldText.ToString())
                {
                    File.WriteAllText(document.FilePath, newText, oldText.Encoding ?? System.Text.Encoding.UTF8);
                }
                this.DocumentConverted?.Invoke(this, new DocumentConvertedEventArgs(document.FilePath, document.Project.Name, newText, logger.ToString()));
            }
        }

        /// <summary>
        /// Returns the type of the container the component is added to as an item, following
        /// containers that are items themselves up to the outermost one: for an item of a menu
        /// item of a menu strip, the menu strip. Empty when the component is no item.
        /// </summary>
        public Task<string> FindUsages(string component)
        {
            if (this.solution == null || this.documentId == null)
            {
                return Task.FromResult(string.Empty);
            }
            return Task.FromResult(this.FindContainerType(TrimReceiver(component), 0));
        }

        private string FindContainerType(string name, int depth)
        {
            if (string.IsNullOrEmpty(name) || depth > 10)
            {
                return string.Empty;
            }

            // The document being converted is searched first, with the model of the current pass,
            // then the other documents of its project (the other part of a partial form).
            var current = this.solution.GetDocument(this.documentId);
            var documents = new[] { current }.Concat(current.Project.Documents.Where(d => d.Id != this.documentId && !IsGenerated(d)));
            foreach (var document in documents)
            {
                var root = document.GetSyntaxRootAsync().Result;
                if (document.Id != this.documentId && root.ToString().IndexOf(name, StringComparison.OrdinalIgnoreCase) < 0)
                {
                    continue;
                }
                var container = FindContainer(root, name, document.Project.Language == LanguageNames.VisualBasic);
                if (container != null)
                {
                    var outer = this.FindContainerType(TrimReceiver(container.ToString()), depth + 1);
                    if (!string.IsNullOrEmpty(outer))
                    {
                        return outer;
                    }
                    var documentModel = document.Id == this.documentId && this.model != null ? this.model : document.GetSemanticModelAsync().Result;
                    var type = documentModel.GetTypeInfo(container).Type;
                    if (type != null)
                    {
                        return type.ToDisplayString(fullyQialifiedDisplayFormat);
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the name of the event the method is wired to with += (C#) or AddHandler (VB),
        /// under the name it has on the suite's control when the control's event is renamed.
        /// </summary>
        public async Task<string> FindUsages(ISymbol symbol)
        {
            if (symbol == null || this.solution == null)
            {
                return string.Empty;
            }
            var references = await SymbolFinder.FindReferencesAsync(symbol, this.solution).ConfigureAwait(false);
            foreach (var location in references.SelectMany(r => r.Locations))
            {
                var root = await location.Location.SourceTree.GetRootAsync().ConfigureAwait(false);
                var node = root.FindNode(location.Location.SourceSpan);
                SyntaxNode eventExpression = null;
                SyntaxNode receiver = null;
                string eventName = null;
                var assignment = node.FindParentNode<CS.AssignmentExpressionSyntax>();
                var addHandler = node.FindParentNode<VB.AddRemoveHandlerStatementSyntax>();
                if (assignment != null && assignment.Left is CS.MemberAccessExpressionSyntax csEvent)
                {
                    eventExpression = csEvent;
                    receiver = csEvent.Expression;
                    eventName = csEvent.Name.Identifier.Text;
                }
                else if (addHandler != null && addHandler.EventExpression is VB.MemberAccessExpressionSyntax vbEvent)
                {
                    eventExpression = vbEvent;
                    receiver = vbEvent.Expression;
                    eventName = vbEvent.Name.Identifier.Text;
                }
                if (eventName == null)
                {
                    continue;
                }

                var document = location.Document;
                var documentModel = document.Id == this.documentId && this.model != null && this.model.SyntaxTree == location.Location.SourceTree
                    ? this.model
                    : await document.GetSemanticModelAsync().ConfigureAwait(false);
                var receiverType = documentModel.GetTypeInfo(receiver).Type;
                if (receiverType != null)
                {
                    var newType = this.RootNode.ContainsTypeToConvert(receiverType.ToDisplayString(fullyQialifiedDisplayFormat));
                    var newName = string.IsNullOrEmpty(newType) ? string.Empty : this.RootNode.ContainsMappedAccessorsWithParent(eventName, newType);
                    if (!string.IsNullOrEmpty(newName))
                    {
                        return newName;
                    }
                }
                return eventName;
            }
            return string.Empty;
        }

        private async Task ConvertSolutionCore(string slnPath, bool writeFiles)
        {
            using (var workspace = CreateWorkspace())
            {
                var openedSolution = await workspace.OpenSolutionAsync(slnPath);
                await this.ConvertAsync(openedSolution, writeFiles);
            }
            this.SolutionConverted?.Invoke(this, new SolutionConvertedEventArgs(slnPath));
        }

        private async Task<string> ConvertDocumentAsync(DocumentId id, ILogger logger)
        {
            this.documentId = id;
            var language = this.solution.GetDocument(id).Project.Language;
            var passes = language == LanguageNames.CSharp ? this.CSharpPasses(logger) : this.VisualBasicPasses(logger);
            foreach (var pass in passes)
            {
                var document = this.solution.GetDocument(id);
                var root = await document.GetSyntaxRootAsync();
                this.model = await document.GetSemanticModelAsync();
                var newRoot = pass(this.model, root);
                if (newRoot != root)
                {
                    this.solution = this.solution.WithDocumentSyntaxRoot(id, newRoot);
                }
            }
            this.model = null;

            // Statements some passes rebuilt carry the formatter annotation; only they are laid out
            // again.
            var formatted = await Formatter.FormatAsync(this.solution.GetDocument(id), Formatter.Annotation);
            this.solution = formatted.Project.Solution;
            return (await formatted.GetTextAsync()).ToString();
        }

        /// <summary>
        /// The C# passes. Lookups of members, enums and event arguments come before the passes
        /// that retype creations and declarations; the menu and tree passes come after them, as
        /// they look for the suite's types.
        /// </summary>
        private IEnumerable<Func<SemanticModel, SyntaxNode, SyntaxNode>> CSharpPasses(ILogger logger)
        {
            yield return (m, r) => new RemoveExpressionsRewriter(m, this, logger).Visit(r);
            yield return (m, r) => new AssignmentExpressionRewriter(m, this, logger).Visit(r);
            yield return (m, r) => new BinaryExpressionRewriterRight(m, this, logger).Visit(r);
            yield return (m, r) => new BinaryExpressionRewriterLeft(m, this, logger).Visit(r);
            yield return (m, r) => new TabControlRewriter(m, this, logger).Visit(r);
            yield return (m, r) => new RTFPropertyRewriter(m, this, logger).Visit(r);
            yield return (m, r) => new ParameterRewriter(m, this, logger).Visit(r);
            yield return (m, r) => new MemberAccessExpressionVisitor(m, this, logger).Visit(r);
            yield return (m, r) => new ReturnTypeRewriter(m, this, logger).Visit(r);
            yield return (m, r) => new ArrayTypeRewriter(m, this, logger).Visit(r);
            yield return (m, r) => new ObjectCreationRewriter(m, this, logger).Visit(r);
            yield return (m, r) => new VariableDeclarationRewriter(m, this, logger).Visit(r);
            yield return (m, r) => new InheritTypeRewriter(m, this, logger).Visit(r);
            yield return (m, r) => new InsertCodeRewriter(m, this, logger).Visit(r);
            yield return (m, r) => new TreeViewNodesItemsInitializeRewriter(m, this, logger).Visit(r);
            yield return (m, r) => new MenuItemsInitializeRewriter(m, this, logger).Visit(r);
        }

        /// <summary>
        /// The Visual Basic passes, in the same order; AddHandlerRewriterVB fills EventsMap, which
        /// AddHandlerToConstructorRewriterVB reads.
        /// </summary>
        private IEnumerable<Func<SemanticModel, SyntaxNode, SyntaxNode>> VisualBasicPasses(ILogger logger)
        {
            yield return (m, r) => new RemoveHandlesClauseVB(m, this, logger).Visit(r);
            yield return (m, r) => new RemoveAssignmentsRewriterVB(m, this, logger).Visit(r);
            yield return (m, r) => new AddHandlerRewriterVB(m, this, logger).Visit(r);
            yield return (m, r) => new AddHandlerToConstructorRewriterVB(m, this, logger).Visit(r);
            yield return (m, r) => new TabControlRewriterVB(m, this, logger).Visit(r);
            yield return (m, r) => new RTFPropertyRewriterVB(m, this, logger).Visit(r);
            yield return (m, r) => new MemberAccessExpressionVisitorVB(m, this, logger).Visit(r);
            yield return (m, r) => new ArrayTypeRewriterVB(m, this, logger).Visit(r);
            yield return (m, r) => new RemoveExpressionsRewriterVB(m, this, logger).Visit(r);
            yield return (m, r) => new AsClauseVisitorVB(m, this, logger).Visit(r);
            yield return (m, r) => new InheritTypeRewriterVB(m, this, logger).Visit(r);
            yield return (m, r) => new InsertCodeRewriterVB(m, this, logger).Visit(r);
            yield return (m, r) => new TreeViewNodesItemsInitializeRewriterVB(m, this, logger).Visit(r);
            yield return (m, r) => new MenuItemsInitializeRewriterVB(m, this, logger).Visit(r);
        }

        private static MSBuildWorkspace CreateWorkspace()
        {
            var properties = new Dictionary<string, string>();
            // Legacy (non-SDK) projects find the .NET Framework reference assemblies through this
            // property when no targeting pack is installed.
            var referenceAssemblies = Environment.GetEnvironmentVariable("TargetFrameworkRootPath");
            if (!string.IsNullOrEmpty(referenceAssemblies))
            {
                properties["TargetFrameworkRootPath"] = referenceAssemblies;
            }
            return MSBuildWorkspace.Create(properties);
        }

        private static IEnumerable<Document> GetDocumentsToConvert(Solution openedSolution)
        {
            return openedSolution.Projects
                .Where(p => p.Language == LanguageNames.CSharp || p.Language == LanguageNames.VisualBasic)
                .SelectMany(p => p.Documents)
                .Where(d => !IsGenerated(d));
        }

        /// <summary>
        /// Documents the build generates (under obj/) or that have no file are not converted.
        /// </summary>
        private static bool IsGenerated(Document document)
        {
            if (string.IsNullOrEmpty(document.FilePath) || !File.Exists(document.FilePath))
            {
                return true;
            }
            var parts = document.FilePath.Split('/', '\\');
            return parts.Contains("obj");
        }

        private static string TrimReceiver(string component)
        {
            var name = component?.Trim().TrimEnd('?');
            foreach (var prefix in new[] { "this.", "Me." })
            {
                if (name != null && name.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                {
                    name = name.Substring(prefix.Length);
                }
            }
            return name;
        }

        /// <summary>
        /// Finds the container the component is added to through one of its item collections, as
        /// in menuStrip1.Items.Add(item) or menuStrip1.Items.AddRange(new T[] { item }), and
        /// returns the container expression (menuStrip1). Controls collections are not item
        /// collections.
        /// </summary>
        private static SyntaxNode FindContainer(SyntaxNode root, string name, bool ignoreCase)
        {
            var comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            foreach (var invocation in root.DescendantNodes().Where(n => n is CS.InvocationExpressionSyntax || n is VB.InvocationExpressionSyntax))
            {
                SyntaxNode method = (invocation as CS.InvocationExpressionSyntax)?.Expression ?? (SyntaxNode)(invocation as VB.InvocationExpressionSyntax)?.Expression;
                var methodName = GetMemberName(method);
                var collection = GetReceiver(method);
                var collectionName = GetMemberName(collection);
                var container = GetReceiver(collection);
                if (container == null || !addMethods.Contains(methodName) || collectionName == "Controls")
                {
                    continue;
                }
                var arguments = invocation.ChildNodes().Where(n => n is CS.ArgumentListSyntax || n is VB.ArgumentListSyntax).SelectMany(a => a.DescendantNodes());
                if (arguments.Any(a => (a is CS.ExpressionSyntax || a is VB.ExpressionSyntax) && string.Equals(TrimReceiver(a.ToString()), name, comparison)))
                {
                    return container;
                }
            }
            return null;
        }

        private static string GetMemberName(SyntaxNode node)
        {
            return (node as CS.MemberAccessExpressionSyntax)?.Name.Identifier.Text ?? (node as VB.MemberAccessExpressionSyntax)?.Name.Identifier.Text;
        }

        private static SyntaxNode GetReceiver(SyntaxNode node)
        {
            return (SyntaxNode)(node as CS.MemberAccessExpressionSyntax)?.Expression ?? (node as VB.MemberAccessExpressionSyntax)?.Expression;
        }
    }
}
