/*
 * Visual Basic counterpart of the C# member access rewriter, driven by the same RootNode lookup
 * tables and the same SplitContainer panel Add collapse. It differs in how the lookup pair is
 * chosen: when the left side is itself a member access not rooted at Me, the inner member's name
 * and the type of its own left side are used, so for a.b.c the pair is b on the type of a. The
 * full display type name goes straight to the accessor lookup, and the second alternative of a
 * multi-part mapping is used. A rename is then applied either to the outer name or to the inner
 * member, which is put back into the node.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.VisualBasic;
using Microsoft.CodeAnalysis.VisualBasic.Syntax;
using System;
using System.Linq;

namespace WinFormsConverter
{
    public class MemberAccessExpressionVisitorVB : VisualBasicSyntaxRewriter, ITypeConsumer
    {
        private readonly SemanticModel model;
        private readonly ILogger logger;
        public INodeProvider Provider { get; set; }

        /// <summary>
        /// False keeps the base rewriter out of structured trivia.
        /// </summary>
        public MemberAccessExpressionVisitorVB(SemanticModel model, INodeProvider provider, ILogger logger) : base(false)
        {
            this.model = model;
            this.Provider = provider;
            this.logger = logger;
        }

        public override SyntaxNode VisitMemberAccessExpression(MemberAccessExpressionSyntax node)
        {
            // prevent UI freezing
            System.Windows.Forms.Application.DoEvents();

            string accessorName = node.Name.WithoutLeadingTrivia().ToFullString().Trim();
            if (ShouldHandleToolstripAdd(node))
            {
                return CreateAddNode(node);
            }

            if (node.Expression != null)
            {
                ExpressionSyntax expressionPart = node.Expression;
                var nodeType = this.model.GetTypeInfo(expressionPart).Type;
                // Null when the left side is a plain name or other non-member expression; usePart1
                // then keeps the outer member and its own left side as the lookup pair.
                var member = expressionPart as MemberAccessExpressionSyntax;

                string initialRef = string.Empty;
                // A Me-rooted inner access such as Me.button1 counts as a simple left side, so
                // Me.button1.Text still maps Text on the type of Me.button1.
                bool usePart1 = member == null || member.Expression == null || member.Expression.ToString() == "Me";
                if (!usePart1)
                {
                    // For a.b.c these become the type of a, the name b and the reference text a.
                    nodeType = this.model.GetTypeInfo(member.Expression).Type;
                    accessorName = member.Name.WithoutLeadingTrivia().ToFullString().Trim();
                    initialRef = member.Expression.ToString();
                }
                if (nodeType != null)
                {
                    if (this.Provider.RootNode.ContainsFindUsagesForThisType(nodeType.ToString()))
                    {
                        string referenceString = string.Empty;
                        if (usePart1)
                        {
                            // Usage tracing uses whichever expression supplied the type: the whole
                            // left side, or the inner member's own left side.
                            referenceString = this.Provider.FindUsages(expressionPart.ToString()).Result;
                        }
                        else
                        {
                            referenceString = this.Provider.FindUsages(member.Expression.ToString()).Result.Trim(new char[]{ '?' }); // for VB Nullable<> conversion to InputElement?
                        }
                        if (!string.IsNullOrEmpty(referenceString) && string.IsNullOrEmpty(this.Provider.RootNode.ContainsTypeToConvert(referenceString)))
                        {
                            return base.VisitMemberAccessExpression(node);
                        }
                    }
                    string typeString = nodeType.ToDisplayString(fullyQialifiedDisplayFormat);
                    // The full type name is passed directly, without first asking for a conversion
                    // target.
                    string accessorMapping = this.Provider.RootNode.ContainsMappedAccessorsWithParent(accessorName, typeString);
                    bool parentMappingFound = !string.IsNullOrEmpty(accessorMapping);
                    if (parentMappingFound)
                    {
                        // Alternatives are split on '|' or newline with empty pieces dropped; when
                        // there are several, the second is taken.
                        string[] split = accessorMapping.Split("|\n".ToArray(), StringSplitOptions.RemoveEmptyEntries);
                        if (split.Length > 1)
                        {
                            accessorMapping = split[1];
                        }
                        var identifierNameSyntax = SyntaxFactory.IdentifierName(accessorMapping);
                        this.logger.Log(node, "Changed " + node.ToString() + " to " + identifierNameSyntax.ToString());

                        // The format subject is the inner left side when one was chosen, else the
                        // whole left expression; every "Me." is removed afterwards.
                        string subj = string.IsNullOrEmpty(initialRef) ? expressionPart.ToString() : initialRef;
                        var modifiedNode = string.Format(accessorMapping, subj).Replace("Me.", "");
                        if (modifiedNode != accessorMapping)
                        {
                            // consumeFullText makes the parser treat the whole formatted string as
                            // the new left expression.
                            var memberAccess = SyntaxFactory.ParseExpression(string.Format(modifiedNode), consumeFullText: true);
                            return node.WithExpression(memberAccess);
                        }
                        else
                        {
                            // In the simple case the outer member is renamed; otherwise the inner
                            // member is renamed and reinserted, so a.b.c with mapping X becomes
                            // a.X.c.
                            if (usePart1)
                                return node.WithName(identifierNameSyntax);

                            member = member.WithName(identifierNameSyntax);
                            node = node.WithExpression(member);
                            return node;
                        }
                    }
                }
            }

            return base.VisitMemberAccessExpression(node);
        }

        /// <summary>
        /// Delegates unchanged to the base rewriter.
        /// </summary>
        public override SyntaxNode VisitIdentifierName(IdentifierNameSyntax node)
        {
            return base.VisitIdentifierName(node);
        }

        private bool ShouldHandleToolstripAdd(MemberAccessExpressionSyntax node)
        {
            if (!(node.ToString().EndsWith("Panel1.Controls.Add") || node.ToString().EndsWith("Panel2.Controls.Add")))
            {
                return false;
            }

            if (this.Provider.RootNode.ContainsTypeToConvert("SplitContainer") == string.Empty)
            {
                return false;
            }

            // Both "Me." and "me." are stripped before checking that the text after the first dot
            // does not begin with .Controls, e.g. Me.SplitContainer1.Panel1.Controls.Add
            // qualifies.
            string fixedString = node.ToString().Replace("Me.", "").Replace("me.", "").Replace(".Add", "");
            int index = fixedString.IndexOf(".");

            if (index < 0 || fixedString.Substring(index).StartsWith(".Controls"))
            {
                return false;
            }

            return true;
        }

        private MemberAccessExpressionSyntax CreateAddNode(MemberAccessExpressionSyntax node)
        {
            // As in the C# version, the first dot is dropped, giving e.g.
            // SplitContainer1Panel1.Controls. Here that text is parsed as an expression rather
            // than wrapped as one name. An explicit dot token joins it to Add.
            string fixedString = node.ToString().Replace("Me.", "").Replace(".Add", "");
            int index = fixedString.IndexOf(".");
            fixedString = fixedString.Substring(0, index) + fixedString.Substring(index + 1);

            var leftNode = SyntaxFactory.ParseExpression(fixedString);
            var innerRight = SyntaxFactory.IdentifierName("Add");
            var newNode = SyntaxFactory.MemberAccessExpression(Microsoft.CodeAnalysis.VisualBasic.SyntaxKind.SimpleMemberAccessExpression,
                                                               leftNode, SyntaxFactory.Token(Microsoft.CodeAnalysis.VisualBasic.SyntaxKind.DotToken),
                                                               innerRight);
            return newNode;
        }

        private static readonly SymbolDisplayFormat fullyQialifiedDisplayFormat = new SymbolDisplayFormat(
            typeQualificationStyle: SymbolDisplayTypeQualificationStyle.NameAndContainingTypesAndNamespaces);
    }
}
