/*
 * Rewrites the left operand of a binary expression into a replacement member access built from the
 * mapping tree at Provider.RootNode. The lookup is keyed by the left operand's type and the right
 * operand's member name. Each RootNode lookup returns a string, and a null or empty result at any
 * step leaves the node to the default visitor. The semantic model must come from the tree being
 * visited.
 */
using System;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace WinFormsConverter
{
    public class BinaryExpressionRewriterLeft : CSharpSyntaxRewriter, ITypeConsumer
    {
        private readonly SemanticModel model;
        private readonly ILogger logger;
        public INodeProvider Provider { get; set; }
        /// <summary>
        /// Produces names qualified by namespace and containing types, without a global:: prefix
        /// (e.g. System.Windows.Forms.DockStyle), and this is the form passed to every RootNode
        /// type lookup.
        /// </summary>
        private static readonly SymbolDisplayFormat fullyQialifiedDisplayFormat = new SymbolDisplayFormat(typeQualificationStyle: SymbolDisplayTypeQualificationStyle.NameAndContainingTypesAndNamespaces);

        public BinaryExpressionRewriterLeft(SemanticModel model, INodeProvider provider, ILogger logger)
        {
            this.model = model;
            Provider = provider;
            this.logger = logger;
        }

        public override SyntaxNode VisitBinaryExpression(BinaryExpressionSyntax node)
        {

            if (node.Left != null)
            {
                var type = model.GetTypeInfo(node.Left).Type;
                if (type != null)
                {
                    var name = model.GetTypeInfo(node.Left).Type.ToDisplayString(fullyQialifiedDisplayFormat);
                    if (!string.IsNullOrEmpty(name))
                    {
                        var parentToReplaceOnWPF = Provider.RootNode.ContainsMappedAccessors(name);
                        if (!string.IsNullOrEmpty(parentToReplaceOnWPF))
                        {
                            if (node.Right is MemberAccessExpressionSyntax rightMemberExpression)
                            {
                                var enumName = rightMemberExpression.Name.ToFullString();
                                var replacedEnum = Provider.RootNode.ContainsMappedAccessorsWithParent(name, enumName);

                                // The type of the right operand's receiver must also be listed for
                                // conversion; the returned string is only checked for being
                                // non-empty.
                                var rightType = Provider.RootNode.ContainsTypeToConvert(model.GetTypeInfo(rightMemberExpression.Expression).Type.ToDisplayString(fullyQialifiedDisplayFormat));
                                if (!string.IsNullOrEmpty(rightType) && !string.IsNullOrEmpty(replacedEnum) && node.Left is MemberAccessExpressionSyntax)
                                {
                                    // Trivia is stripped so that whitespace or comments after the
                                    // member name do not enter the lookup or the rebuilt text.
                                    var name1 = (node.Left.WithoutLeadingTrivia().WithoutTrailingTrivia() as MemberAccessExpressionSyntax).Name as SyntaxNode;

                                    var right1 = name1.ToFullString();
                                    var replacedEnumValue = Provider.RootNode.ContainsMappedEnumValue(right1, replacedEnum);
                                    if (!string.IsNullOrWhiteSpace(replacedEnumValue))
                                        right1 = replacedEnumValue;

                                    // For example, parent Foo and left member Bar with no mapped
                                    // value give Foo.Bar, while a mapped value Baz gives Foo.Baz.
                                    var replacement = replacedEnum + "." + right1;
                                    // The new left operand takes the trailing trivia of the whole
                                    // binary expression, not of the original left operand.
                                    // Returning here skips visiting the operands' subexpressions.
                                    var newNode = SyntaxFactory.ParseExpression(replacement).WithTrailingTrivia(node.GetTrailingTrivia());
                                    return node.WithLeft(newNode);

                                }
                            }
                        }
                    }
                }
            }


            return base.VisitBinaryExpression(node);
        }
    }
}
