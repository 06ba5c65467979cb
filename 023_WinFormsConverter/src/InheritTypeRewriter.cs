/*
 * Visits each entry of a C# base list and looks up the class it names in the provider's mapping.
 * When the mapping gives a different type, it swaps the type syntax for that type and logs the
 * swap.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace WinFormsConverter
{
    /// <summary>
    /// Replaces a class's base class with the type the mapping gives it to inherit instead, e.g.
    /// Form1 : Form becomes Form1 : RadForm.
    /// </summary>
    public class InheritTypeRewriter : CSharpSyntaxRewriter, ITypeConsumer
    {
        private readonly SemanticModel model;
        private readonly ILogger logger;

        public INodeProvider Provider { get; set; }

        public InheritTypeRewriter(SemanticModel model, INodeProvider provider, ILogger logger)
        {
            this.model = model;
            this.Provider = provider;
            this.logger = logger;
        }

        public override SyntaxNode VisitSimpleBaseType(SimpleBaseTypeSyntax node)
        {
            var type = this.model.GetTypeInfo(node.Type).Type;
            // Interfaces and other non-class types are left alone; in Form1 : Form, IDisposable
            // only Form is looked up.
            if (type == null || type.TypeKind != TypeKind.Class)
            {
                return base.VisitSimpleBaseType(node);
            }
            var oldType = type.ToDisplayString(fullyQialifiedDisplayFormat);
            var newType = this.Provider.RootNode.ContainsTypeToInherit(oldType);
            // With no mapping, or a mapping to the same name, the node stays unchanged and nothing
            // is logged.
            if (string.IsNullOrEmpty(newType) || Node.Compare(oldType, newType))
            {
                return base.VisitSimpleBaseType(node);
            }
            this.logger.Log(node, $"Changed base class {oldType} with {newType}");
            // Trivia copied from the old type keeps the spacing and comments around it.
            return node.WithType(SyntaxFactory.ParseTypeName(newType).WithTriviaFrom(node.Type));
        }

        /// <summary>
        /// Display strings omit global:: but keep namespaces and containing types, e.g.
        /// System.Windows.Forms.Form, and that is the form the mapping lookups receive.
        /// </summary>
        private static readonly SymbolDisplayFormat fullyQialifiedDisplayFormat = new SymbolDisplayFormat(
            SymbolDisplayGlobalNamespaceStyle.Omitted,
            SymbolDisplayTypeQualificationStyle.NameAndContainingTypesAndNamespaces);
    }
}
