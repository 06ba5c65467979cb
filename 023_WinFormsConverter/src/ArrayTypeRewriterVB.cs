/*
 * Retypes Visual Basic array creations whose element type is listed for conversion, through a
 * two-step handshake between the statement visit and the array creation visit.
 * VisitExpressionStatement checks each statement that contains an array creation. The array's
 * element type and the type of the first identifier in the statement must both be convertible. If
 * a member access in the statement has a found usage, that usage type must be convertible too.
 * Only then is the statement stored in visitedNode, and VisitArrayCreationExpression rewrites an
 * array type only when Utility.FindParentNode matches it against that stored statement.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.VisualBasic;
using Microsoft.CodeAnalysis.VisualBasic.Syntax;
using System;

namespace WinFormsConverter
{
    /// <summary>
    /// This is the special traverser which replaces all ArrayCreationExpressionSyntax nodes with its new type
    /// </summary>
    public class ArrayTypeRewriterVB : VisualBasicSyntaxRewriter, ITypeConsumer
    {
        /// <summary>
        /// VisitExpressionStatement sets this field and every VisitArrayCreationExpression call
        /// clears it, so the first array creation visited after the mark uses it up; null means no
        /// statement is pending.
        /// </summary>
        ExpressionStatementSyntax visitedNode = null;
        readonly SemanticModel model;
        readonly ILogger logger;

        public INodeProvider Provider { get; set; }
        public ArrayTypeRewriterVB(SemanticModel model, INodeProvider provider, ILogger logger)
        {
            this.model = model;
            this.Provider = provider;
            this.logger = logger;
        }

        public override SyntaxNode VisitExpressionStatement(ExpressionStatementSyntax node)
        {
            var arrayNode = Utility.FindChildNode<ArrayCreationExpressionSyntax>(node);
            if (arrayNode != null)
            {
                // The element type comes from a predefined type such as Integer, or else from a
                // qualified name; if neither is found, node2use stays null and the statement is
                // not marked.
                var identifierNode = Utility.FindChildNode<PredefinedTypeSyntax>(arrayNode);
                QualifiedNameSyntax qualifiedNode = null;
                SyntaxNode node2use = identifierNode;
                
                if (identifierNode == null)
                {
                    qualifiedNode = Utility.FindChildNode<QualifiedNameSyntax>(arrayNode);
                    node2use = qualifiedNode;
                }
                var memberAccess = Utility.FindChildNodeDeepFirst<MemberAccessExpressionSyntax>(node);
                if (memberAccess != null)
                {
                    // .Result blocks until the usage lookup finishes; a non-empty usage type that
                    // is not convertible skips the whole statement, while an empty result lets the
                    // checks go on.
                    var ss = Provider.FindUsages(memberAccess.ToString()).Result;
                    if (!string.IsNullOrEmpty(ss))
                    {
                        if (string.IsNullOrEmpty(Provider.RootNode.ContainsTypeToConvert(ss)))
                        {
                            return base.VisitExpressionStatement(node);
                        }
                    }
                }
                if (node2use != null)
                {
                    var newtype = Provider.RootNode.ContainsTypeToConvert(model.GetTypeInfo(node2use).Type.ToDisplayString());
                    if (!string.IsNullOrEmpty(newtype))
                    {
                        // The statement is marked only if the type of the first identifier name
                        // inside it, shown with namespaces, is convertible as well.
                        var identifierNode2 = Utility.FindChildNode<IdentifierNameSyntax>(node);
                        var res = model.GetTypeInfo(identifierNode2);
                        if (res.Type != null)
                        {
                            var variableType = res.Type.ToDisplayString(fullyQialifiedDisplayFormat);

                            var newtypeConverted = Provider.RootNode.ContainsTypeToConvert(variableType);
                            if (!string.IsNullOrEmpty(newtypeConverted))
                            {
                                visitedNode = node;
                            }
                        }
                    }
                }
            }
            return base.VisitExpressionStatement(node);
        }

        public override SyntaxNode VisitArrayCreationExpression(ArrayCreationExpressionSyntax node)
        {
            var variableType = model.GetTypeInfo(node).Type.ToDisplayString();
            // Visual Basic shows array types with trailing parentheses, so "Integer()" becomes
            // "Integer" for the lookup; TrimEnd strips every trailing '(' and ')', so
            // "Integer()()" also becomes "Integer".
            variableType = variableType.TrimEnd('(', ')');
            var newtype = Provider.RootNode.ContainsTypeToConvert(variableType);
            if (!string.IsNullOrEmpty(newtype))
            {
                var invocationNode = Utility.FindParentNode<InvocationExpressionSyntax>(node);
                var memberAccess = Utility.FindChildNodeDeepFirst<MemberAccessExpressionSyntax>(invocationNode);
                if (Utility.FindParentNode(node, visitedNode))
                {
                    visitedNode = null;
                    if (memberAccess != null)
                    {
                        var info = model.GetTypeInfo(memberAccess);
                        if (info.Type != null)
                        {
                            // When the creation sits in a call whose member access has a known
                            // type, the target is looked up with that type as the parent, and the
                            // result can differ from the plain lookup.
                            newtype = Provider.RootNode.ContainsTypeToConvertWithParentType(variableType, info.Type.ToString());
                        }
                    }

                    var typeName = SyntaxFactory.ParseTypeName(newtype, 0, true);
                    logger.Log(node, $"Changed {newtype} with {typeName}");
                    // The rewritten creation is returned without visiting its children, so array
                    // creations nested in its initializer keep their types.
                    var res = node.WithType(typeName);
                    return res;
                }
            }
            // The mark is cleared here as well, so a statement that did not match is not carried
            // over to a later array creation.
            visitedNode = null;
            return base.VisitArrayCreationExpression(node);
        }

        static readonly SymbolDisplayFormat fullyQialifiedDisplayFormat =
               new SymbolDisplayFormat(SymbolDisplayGlobalNamespaceStyle.Omitted,
                   SymbolDisplayTypeQualificationStyle.NameAndContainingTypesAndNamespaces);
    }
}
