using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace WinFormsConverter
{
    /// <summary>
    /// C# counterpart of AsClauseVisitorVB: retypes field and local declarations to their
    /// conversion target, unless usages of the declared names show a container with no
    /// conversion.
    /// </summary>
    public class VariableDeclarationRewriter : CSharpSyntaxRewriter, ITypeConsumer
    {
        private readonly SemanticModel model;
        private readonly ILogger logger;

        public INodeProvider Provider { get; set; }

        public VariableDeclarationRewriter(SemanticModel model, INodeProvider provider, ILogger logger)
        {
            this.model = model;
            this.Provider = provider;
            this.logger = logger;
        }

        public override SyntaxNode VisitVariableDeclaration(VariableDeclarationSyntax node)
        {
            // An implicitly typed declaration follows its initializer, which is retyped elsewhere.
            if (node.Type.IsVar)
            {
                return base.VisitVariableDeclaration(node);
            }
            var type = this.model.GetTypeInfo(node.Type).Type;
            if (type == null || type.TypeKind == TypeKind.Array)
            {
                return base.VisitVariableDeclaration(node);
            }
            var variableType = type.ToDisplayString(fullyQialifiedDisplayFormat);
            var newtype = this.Provider.RootNode.ContainsTypeToConvert(variableType);
            if (string.IsNullOrEmpty(newtype) || Node.Compare(variableType, "object") || Node.Compare(variableType, newtype))
            {
                return base.VisitVariableDeclaration(node);
            }
            if (this.Provider.RootNode.ContainsFindUsagesForThisType(newtype))
            {
                // As in Visual Basic, the target follows the container of the declared names; with
                // several names the last one decides.
                foreach (var variable in node.Variables)
                {
                    var usage = this.Provider.FindUsages(variable.Identifier.Text).Result;
                    if (!string.IsNullOrEmpty(usage) && string.IsNullOrEmpty(this.Provider.RootNode.ContainsTypeToConvert(usage)))
                    {
                        return base.VisitVariableDeclaration(node);
                    }
                    newtype = this.Provider.RootNode.ContainsTypeToConvertWithParentType(variableType, usage);
                    if (string.IsNullOrEmpty(newtype))
                    {
                        return base.VisitVariableDeclaration(node);
                    }
                }
            }
            this.logger.Log(node, $"Changed {variableType} with {newtype}");
            var newTypeName = SyntaxFactory.ParseTypeName(newtype).WithTriviaFrom(node.Type);
            return node.WithType(newTypeName);
        }

        private static readonly SymbolDisplayFormat fullyQialifiedDisplayFormat = new SymbolDisplayFormat(
            SymbolDisplayGlobalNamespaceStyle.Omitted,
            SymbolDisplayTypeQualificationStyle.NameAndContainingTypesAndNamespaces);
    }
}
