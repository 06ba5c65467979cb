/*
 * Deletes expression statements that set a listed property or call a listed method on a typed
 * receiver. Returning null from the visit removes the statement from its enclosing list. A
 * property assignment is removed only when the property is listed for the receiver's current type
 * and for its conversion target, or is explicitly allowed by Utility, and FindUsages on the
 * receiver can block the removal. A method call is removed on its name and receiver type alone.
 */
using System;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace WinFormsConverter
{
    public class RemoveExpressionsRewriter : CSharpSyntaxRewriter, ITypeConsumer
    {
        private readonly SemanticModel model;
        private readonly ILogger logger;

        private static readonly SymbolDisplayFormat fullyQialifiedDisplayFormat =
            new SymbolDisplayFormat(typeQualificationStyle: SymbolDisplayTypeQualificationStyle.NameAndContainingTypesAndNamespaces);

        public INodeProvider Provider { get; set; }

        public RemoveExpressionsRewriter(SemanticModel model, INodeProvider provider, ILogger logger)
            :base(false)
        {
            this.model = model;
            this.Provider = provider;
            this.logger = logger;
        }

        public override SyntaxNode VisitExpressionStatement(ExpressionStatementSyntax node)
        {
            if (node.Expression is AssignmentExpressionSyntax)
            {
                var assignmentExpression = (AssignmentExpressionSyntax)node.Expression;
                var syntaxNode = assignmentExpression.Left;

                // property assignments
                if (syntaxNode is MemberAccessExpressionSyntax)
                {
                    // If the receiver has no known type, the statement is left as written.
                    var type = model.GetTypeInfo(((MemberAccessExpressionSyntax)syntaxNode).Expression).Type?.ToDisplayString(fullyQialifiedDisplayFormat);
                    if (type == null)
                    {
                        return base.VisitExpressionStatement(node);
                    }
                    // The receiver text, for example this.button1, is what FindUsages searches
                    // for. The property name is trimmed of surrounding trivia before any lookup.
                    var expressionName = ((MemberAccessExpressionSyntax)syntaxNode).Expression.ToString();
                    var propertyName = ((MemberAccessExpressionSyntax)syntaxNode).Name.ToFullString().Trim();

                    // Example: Text set on a receiver of type A that converts to B is removed only
                    // if Text is listed for both A and B, or if Utility allows it. If Text is
                    // listed for A alone, the statement stays.
                    var removeForNonConvertedType = Provider.RootNode.ContainsPropertiesToRemoveWithType(propertyName, type) || Utility.IsExplictilyAllowed(propertyName);
                    if (removeForNonConvertedType)
                    {
                        // remove for converted-type: do FindUsages(object)
                        var typeToConvert = Provider.RootNode.ContainsTypeToConvert(type);
                        if (Provider.RootNode.ContainsFindUsagesForThisType(typeToConvert))
                        {
                            var foundId = Provider.FindUsages(expressionName).Result;
                            // A usage was found whose id has no conversion entry, so the statement
                            // is kept.
                            if (!string.IsNullOrEmpty(foundId) && string.IsNullOrEmpty(Provider.RootNode.ContainsTypeToConvert(foundId)))
                            {
                                return base.VisitExpressionStatement(node);
                            }
                        }

                        var removeForConvertedType = (!string.IsNullOrEmpty(typeToConvert) && Provider.RootNode.ContainsPropertiesToRemoveWithType(propertyName, typeToConvert)) || Utility.IsExplictilyAllowed(propertyName);
                        if (removeForConvertedType)
                        {
                            logger.Log(node, $"Removed {propertyName}");
                            // Dropping the node also drops its leading trivia, such as comments
                            // directly above the statement.
                            return null;
                        }
                    }
                }
            }
            else if (node.Expression is InvocationExpressionSyntax)
            {
                // The type of the identifier found here, not the type of the member access,
                // selects the removal rule.
                var memberAccess = node.FindChildNode<MemberAccessExpressionSyntax>();
                var name = node.FindChildNode<IdentifierNameSyntax>();

                // method invocation
                if (memberAccess != null && name != null && memberAccess.Name != null)
                {
                    // Unlike the property path, ToFullString keeps the name's trivia and nothing
                    // trims it before the lookup.
                    var expressionName = memberAccess.Name.ToFullString();
                    var type = model.GetTypeInfo(name).Type;

                    if (type != null)
                    {
                        var typeName = type.ToDisplayString(fullyQialifiedDisplayFormat);

                        // remove method by name 
                        var removeForNonConvertedType = Provider.RootNode.ContainsPropertiesToRemoveWithType(expressionName, typeName);
                        // Method calls skip the conversion-target and FindUsages checks that
                        // property assignments go through.
                        if (removeForNonConvertedType)
                        {
                            logger.Log(node, $"Removed {expressionName}");
                            return null;
                        }
                    }
                }
            }

            // Statements that are not removed are visited normally, so their nested expressions
            // can still be rewritten.
            return base.VisitExpressionStatement(node);
        }
    }
}
