/*
 * Does the same as the left-side rewriter with the operands swapped. The right operand's type and
 * the left operand's member name select a replacement from Provider.RootNode, and the right
 * operand is rebuilt as that replacement plus its own member name or the mapped value. Any null or
 * empty lookup result hands the node to the default visitor. The semantic model must belong to the
 * tree being visited.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using System;

namespace WinFormsConverter
{
    public class BinaryExpressionRewriterRight : CSharpSyntaxRewriter, ITypeConsumer
    {
        private readonly SemanticModel model;
        private readonly ILogger logger;
        public INodeProvider Provider { get; set; }
        /// <summary>
        /// Namespace- and containing-type-qualified names without a global:: prefix, matching the
        /// keys given to RootNode lookups.
        /// </summary>
        private static readonly SymbolDisplayFormat fullyQialifiedDisplayFormat = new SymbolDisplayFormat(typeQualificationStyle: SymbolDisplayTypeQualificationStyle.NameAndContainingTypesAndNamespaces);

        public BinaryExpressionRewriterRight(SemanticModel model, INodeProvider provider, ILogger logger)
        {
            this.model = model;
            Provider = provider;
            this.logger = logger;
        }

        public override SyntaxNode VisitBinaryExpression(BinaryExpressionSyntax node)
        {

            if (node.Right != null)
            {
                var type = model.GetTypeInfo(node.Right).Type;
                if (type != null)
                {
                    var name = model.GetTypeInfo(node.Right).Type.ToDisplayString(fullyQialifiedDisplayFormat);
                    if (!string.IsNullOrEmpty(name))
                    {
                        var parentToReplaceOnWPF = Provider.RootNode.ContainsMappedAccessors(name);
                        if (!string.IsNullOrEmpty(parentToReplaceOnWPF))
                        {
                            if (node.Left is MemberAccessExpressionSyntax leftMemberExpression)
                            {
                                var enumName = leftMemberExpression.Name.ToFullString();
                                var replacedEnum = Provider.RootNode.ContainsMappedAccessorsWithParent(name, enumName);

                                // The left operand's receiver type must also be registered for
                                // conversion; only whether the result is empty matters.
                                var leftType = Provider.RootNode.ContainsTypeToConvert(model.GetTypeInfo(leftMemberExpression.Expression).Type.ToDisplayString(fullyQialifiedDisplayFormat));
                                if (!string.IsNullOrEmpty(leftType) && !string.IsNullOrEmpty(replacedEnum) && node.Right is MemberAccessExpressionSyntax)
                                {

                                    // ToFullString keeps any trivia attached to the name token,
                                    // and that text is then used for the lookup and the rebuilt
                                    // expression.
                                    var left = (node.Right as MemberAccessExpressionSyntax).Name.ToFullString();
                                    var replacedEnumValue = Provider.RootNode.ContainsMappedEnumValue(left, replacedEnum);
                                    if (!string.IsNullOrWhiteSpace(replacedEnumValue))
                                        left = replacedEnumValue;

                                    // For example, parent Foo and right member Bar with a mapped
                                    // value Baz give Foo.Baz, or Foo.Bar when nothing is mapped.
                                    var replacement = replacedEnum + "." + left;
                                    // The whole node's trailing trivia goes onto the new right
                                    // operand, and the returned node's children are not visited
                                    // further.
                                    var newNode = SyntaxFactory.ParseExpression(replacement).WithTrailingTrivia(node.GetTrailingTrivia());
                                    return node.WithRight(newNode);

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
