/*
 * Replaces a C# method's declared return type with its mapped type from Provider.RootNode, keying
 * the lookup on the fully qualified name resolved by the semantic model.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using System;

namespace WinFormsConverter
{
    public class ReturnTypeRewriter : CSharpSyntaxRewriter, ITypeConsumer
    {
        public INodeProvider Provider { get; set; }
        private readonly SemanticModel model;
        private readonly ILogger logger;
        private static readonly SymbolDisplayFormat fullyQialifiedDisplayFormat = new SymbolDisplayFormat(SymbolDisplayGlobalNamespaceStyle.Omitted,
                SymbolDisplayTypeQualificationStyle.NameAndContainingTypesAndNamespaces);

        public ReturnTypeRewriter(SemanticModel model, INodeProvider provider, ILogger logger)
        {
            this.model = model;
            Provider = provider;
            this.logger = logger;
        }
        public override SyntaxNode VisitMethodDeclaration(MethodDeclarationSyntax node)
        {
            TypeInfo typeInfo = model.GetTypeInfo(node.ReturnType);
            string fullname = typeInfo.Type.ToDisplayString(fullyQialifiedDisplayFormat);

            // Methods returning System.Object are never retyped.
            if (fullname == "System.Object") {
                  return base.VisitMethodDeclaration(node);
            }
            
            string to = this.Provider.RootNode.ContainsTypeToConvert(fullname);
            // A mapping that Node.Compare matches to the source name leaves the method unchanged.
            bool replaced = !string.IsNullOrEmpty(to) && !(Node.Compare(to, fullname));
            if (replaced)
            {
                if (fullname != to) logger.Log(node, $"Changed {fullname} with {to}");
                // The old return type's trailing trivia is reused so the space before the method
                // name survives.
                TypeSyntax typeSyntax = SyntaxFactory.ParseTypeName(to).WithTrailingTrivia(node.ReturnType.GetTrailingTrivia());
                // This path returns without visiting the method body.
                return node.WithReturnType(typeSyntax);
            }
            else
            {
                return base.VisitMethodDeclaration(node);
            }
        }
    }
}
