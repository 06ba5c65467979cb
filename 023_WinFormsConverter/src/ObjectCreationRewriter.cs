/*
 * Rewrites object-creation expressions whose type has a conversion entry in Provider.RootNode,
 * putting the target type name in place of the created type. When the creation is assigned to a
 * member, FindUsages on the member name can pick a parent-specific target or leave the expression
 * as written. Types marked for parameter removal also lose their arguments; other types have their
 * children rewritten first and then only the type replaced.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using System;
using System.Collections.Immutable;

namespace WinFormsConverter
{
    public class ObjectCreationRewriter : CSharpSyntaxRewriter, ITypeConsumer
    {
        private readonly SemanticModel model;
        private readonly ILogger logger;

        public INodeProvider Provider { get; set; }

        /// <summary>
        /// Passing false to the base constructor keeps the rewriter out of structured trivia such
        /// as documentation comments.
        /// </summary>
        public ObjectCreationRewriter(SemanticModel model, INodeProvider provider, ILogger logger)
            :base(false)
        {
            this.model = model;
            this.Provider = provider;
            this.logger = logger;
        }

        /// <summary>
        /// Names are qualified by namespace and containing types, the same form as keys like
        /// System.Object compared below.
        /// </summary>
        private static readonly SymbolDisplayFormat fullyQialifiedDisplayFormat =
            new SymbolDisplayFormat(typeQualificationStyle: SymbolDisplayTypeQualificationStyle.NameAndContainingTypesAndNamespaces);

        public override SyntaxNode VisitObjectCreationExpression(ObjectCreationExpressionSyntax node)
        {
            var typeInfo = model.GetTypeInfo(node);
            var typeName = typeInfo.Type.ToDisplayString(fullyQialifiedDisplayFormat);
            // A null or empty result means no conversion, so the node is only visited for nested
            // creations.
            var typeToConvert = Provider.RootNode.ContainsTypeToConvert(typeName);

            if (!string.IsNullOrEmpty(typeToConvert))
            {
                // change event declaration FindUsages("eventname")
                if ((node.Parent as AssignmentExpressionSyntax) is AssignmentExpressionSyntax assign)
                {
                    // For an assignment such as obj.Click = new T(...), the member name Click goes
                    // to FindUsages, whose task is waited on synchronously.
                    if (assign.Left is MemberAccessExpressionSyntax && Provider.RootNode.ContainsFindUsagesForThisType(typeToConvert))
                    { 
                        var v = (assign.Left as MemberAccessExpressionSyntax).Name.ToString();

                        var foundId = Provider.FindUsages(v).Result;
                        var matchingTypeToConvert = Provider.RootNode.ContainsTypeToConvertWithParentType(typeName, foundId);

                        // A usage was found that maps to no parent-specific target and differs
                        // from the created type, so the expression stays as written.
                        if (!string.IsNullOrEmpty(foundId) && string.IsNullOrEmpty(matchingTypeToConvert) && typeName != foundId)
                        {
                            return base.VisitObjectCreationExpression(node);
                        }

                        if (!string.IsNullOrEmpty(matchingTypeToConvert))
                        {
                            typeToConvert = matchingTypeToConvert;
                        }
                    }
                }

                var newTypeSyntax = SyntaxFactory.ParseTypeName(typeToConvert);

                // The arguments are replaced by an empty list without being visited, so any nested
                // creations in them are dropped along with them.
                if (Provider.RootNode.ContainsRemoveParameters(typeName))
                {
                    if (typeName != typeToConvert)
                    {
                        logger.Log(node, $"Changed {typeName} with {typeToConvert}");
                    }

                    var emptyArgumentList = SyntaxFactory.ParseArgumentList("()");
                    return node.WithType(newTypeSyntax).WithArgumentList(emptyArgumentList);
                }
                else
                {
                    // Creations of System.Object are not retyped here. The base visit runs first,
                    // so inner creations are converted before the outer type is swapped.
                    if (typeName != "System.Object")
                    {
                        return ((ObjectCreationExpressionSyntax)base.VisitObjectCreationExpression(node)).WithType(newTypeSyntax);
                    }
                }
            }

            return base.VisitObjectCreationExpression(node);
        }
    }
}
