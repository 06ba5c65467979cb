/*
 * Rewrites each type in a Visual Basic Inherits statement when the mapping gives it a different
 * type to inherit, and logs each change. Types the semantic model cannot resolve are kept as they
 * are.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.VisualBasic;
using Microsoft.CodeAnalysis.VisualBasic.Syntax;

namespace WinFormsConverter
{
    /// <summary>
    /// Visual Basic counterpart: rewrites the type of an Inherits statement.
    /// </summary>
    public class InheritTypeRewriterVB : VisualBasicSyntaxRewriter, ITypeConsumer
    {
        private readonly SemanticModel model;
        private readonly ILogger logger;

        public INodeProvider Provider { get; set; }

        public InheritTypeRewriterVB(SemanticModel model, INodeProvider provider, ILogger logger)
        {
            this.model = model;
            this.Provider = provider;
            this.logger = logger;
        }

        public override SyntaxNode VisitInheritsStatement(InheritsStatementSyntax node)
        {
            // Replacements collect in types while the loop walks the original node.Types, so each
            // typeSyntax is still present, unreplaced, in types when Replace looks it up.
            var types = node.Types;
            foreach (var typeSyntax in node.Types)
            {
                var type = this.model.GetTypeInfo(typeSyntax).Type;
                if (type == null)
                {
                    continue;
                }
                var oldType = type.ToDisplayString(fullyQialifiedDisplayFormat);
                var newType = this.Provider.RootNode.ContainsTypeToInherit(oldType);
                // Unlike the C# rewriter, this does not check for class types: any resolved type
                // whose mapping differs is replaced.
                if (!string.IsNullOrEmpty(newType) && !Node.Compare(oldType, newType))
                {
                    this.logger.Log(node, $"Changed base class {oldType} with {newType}");
                    types = types.Replace(typeSyntax, SyntaxFactory.ParseTypeName(newType).WithTriviaFrom(typeSyntax));
                }
            }
            // The statement is rebuilt even when nothing changed, and its children are not visited
            // further.
            return node.WithTypes(types);
        }

        /// <summary>
        /// The same display format as the C# rewriters, so both languages look up the same names.
        /// </summary>
        private static readonly SymbolDisplayFormat fullyQialifiedDisplayFormat = new SymbolDisplayFormat(
            SymbolDisplayGlobalNamespaceStyle.Omitted,
            SymbolDisplayTypeQualificationStyle.NameAndContainingTypesAndNamespaces);
    }
}
