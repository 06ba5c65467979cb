/*
 * Rewrites C# member accesses while WinForms code is converted, using the lookup tables on
 * Provider.RootNode. Each visited member access is first tested for a SplitContainer panel
 * Controls.Add call, which is collapsed into one name followed by Add. Otherwise the semantic
 * model resolves the type of the left-hand expression, FindUsages may trace it to a reference, and
 * the member name plus converted type select a replacement. A replacement with a {0} placeholder
 * rewrites the left expression, a plain one renames the member, and anything unmatched is passed
 * to the base rewriter so its children are still visited.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using System;
using System.Linq;

namespace WinFormsConverter
{
    public class MemberAccessExpressionVisitor : CSharpSyntaxRewriter, ITypeConsumer
    {
        private readonly SemanticModel model;
        private readonly ILogger logger;
        public INodeProvider Provider { get; set; }

        /// <summary>
        /// Passing false to the base rewriter keeps it from descending into structured trivia such
        /// as directives and documentation comments.
        /// </summary>
        public MemberAccessExpressionVisitor(SemanticModel model, INodeProvider provider, ILogger logger) : base(false)
        {
            this.model = model;
            this.Provider = provider;
            this.logger = logger;
        }

        public override SyntaxNode VisitMemberAccessExpression(MemberAccessExpressionSyntax node)
        {
            // prevent UI freezing
            System.Windows.Forms.Application.DoEvents();
            
            // Member name stripped of leading trivia and whitespace, e.g. Text for
            // this.button1.Text; it is the key for the accessor lookups below.
            string accessorName = node.Name.WithoutLeadingTrivia().ToFullString().Trim();
            // The panel case is tested before any type lookup, so a qualifying Add call never
            // reaches the mapping logic.
            if (ShouldHandleToolstripAdd(node))
            {
                return CreateAddNode(node);
            }

            if (node.Expression != null)
            {
                ExpressionSyntax expressionPart = node.Expression;
                var nodeType = this.model.GetTypeInfo(expressionPart).Type;
                // When the left expression has no resolved type, no mapping is tried and the node
                // goes to the base visitor.
                if (nodeType != null)
                {
                    string initialReference = string.Empty;
                    // For types flagged for usage tracing, FindUsages is blocked on through Result
                    // to get a reference string from the expression text; a found reference with
                    // no conversion target leaves the node unchanged.
                    if (this.Provider.RootNode.ContainsFindUsagesForThisType(nodeType.ToString()))
                    {
                        initialReference = this.Provider.FindUsages(expressionPart.ToString()).Result;
                        if (!string.IsNullOrEmpty(initialReference) && string.IsNullOrEmpty(this.Provider.RootNode.ContainsTypeToConvert(initialReference)))
                        {
                            return base.VisitMemberAccessExpression(node);
                        }
                    }
                    // Namespaces and containing types are included so the conversion lookup
                    // receives the full type name.
                    string typeString = nodeType.ToDisplayString(fullyQialifiedDisplayFormat);
                    string newTypeName = this.Provider.RootNode.ContainsTypeToConvert(typeString);
                    string accessorMapping = string.Empty;
                    // Without a traced reference the lookup uses the member name and converted
                    // type; with one, the reference is passed as an extra qualifier.
                    if (string.IsNullOrEmpty(initialReference))
                        accessorMapping = this.Provider.RootNode.ContainsMappedAccessorsWithParent(accessorName, newTypeName);
                    else
                        accessorMapping = this.Provider.RootNode.ContainsMappedAccessorsWithParentAndParentParent(accessorName, newTypeName, initialReference);
                    bool parentMappingFound = !string.IsNullOrEmpty(accessorMapping);
                    if (parentMappingFound)
                    {
                        // A mapping can hold several alternatives split on '|' or newline, with
                        // empty pieces dropped; when there are several, this visitor takes the
                        // first.
                        string[] split = accessorMapping.Split("|\n".ToArray(), StringSplitOptions.RemoveEmptyEntries);
                        if (split.Length > 1)
                        {
                            accessorMapping = split[0];
                        }
                        // The mapping is used as a format string with the left expression as {0},
                        // then every "this." is removed; e.g. mapping {0}.LabelElement on
                        // this.label1.Text yields label1.LabelElement, and the node becomes
                        // label1.LabelElement.Text because the member name is kept.
                        var modifiedNode = string.Format(accessorMapping, expressionPart.ToString()).Replace("this.", "");
                        if (modifiedNode != accessorMapping)
                        {
                            var member = SyntaxFactory.ParseExpression(string.Format(modifiedNode));
                            this.logger.Log(node, "Changed " + node.ToString() + " to " + modifiedNode);
                            return node.WithExpression(member);
                        }
                        else
                        {
                            // An unchanged result means the mapping is a plain name, which
                            // replaces only the member name, e.g. this.x.Foo becomes this.x.Bar.
                            var identifierNameSyntax = SyntaxFactory.IdentifierName(accessorMapping);
                            this.logger.Log(node, "Changed " + node.ToString() + " to " + identifierNameSyntax.ToString());
                            return node.WithName(identifierNameSyntax);
                        }
                    }
                }
            }

            return base.VisitMemberAccessExpression(node);
        }

        private bool ShouldHandleToolstripAdd(MemberAccessExpressionSyntax node)
        {
            // Only text ending in Panel1.Controls.Add or Panel2.Controls.Add qualifies, and only
            // while SplitContainer has a conversion target.
            if (!(node.ToString().EndsWith("Panel1.Controls.Add") || node.ToString().EndsWith("Panel2.Controls.Add")))
            {
                return false;
            }

            if (this.Provider.RootNode.ContainsTypeToConvert("SplitContainer") == string.Empty)
            {
                return false;
            }
            
            // With "this." and ".Add" removed, this.splitContainer1.Panel1.Controls.Add becomes
            // splitContainer1.Panel1.Controls; the text from the first dot is .Panel1.Controls, so
            // it qualifies, whereas Panel1.Controls.Add alone leaves .Controls and is rejected.
            string fixedString = node.ToString().Replace("this.", "").Replace(".Add", "");
            int index = fixedString.IndexOf(".");

            if (index < 0 || fixedString.Substring(index).StartsWith(".Controls"))
            {
                return false;
            }

            return true;
        }

        private MemberAccessExpressionSyntax CreateAddNode(MemberAccessExpressionSyntax node)
        {
            // The first dot is removed so the container and panel merge:
            // splitContainer1.Panel1.Controls becomes splitContainer1Panel1.Controls.
            // ShouldHandleToolstripAdd has already ensured a dot exists. That text is wrapped as a
            // single identifier node followed by .Add.
            string fixedString = node.ToString().Replace("this.", "").Replace(".Add", "");
            int index = fixedString.IndexOf(".");
            fixedString = fixedString.Substring(0, index) + fixedString.Substring(index + 1);

            var leftNode = SyntaxFactory.IdentifierName(fixedString);
            var innerRight = SyntaxFactory.IdentifierName("Add");
            var newNode = SyntaxFactory.MemberAccessExpression(SyntaxKind.SimpleMemberAccessExpression, leftNode, innerRight);
            return newNode;
        }

        /// <summary>
        /// Renders a type with its namespaces and containing types; shared by the lookups in this
        /// class.
        /// </summary>
        private static readonly SymbolDisplayFormat fullyQialifiedDisplayFormat = new SymbolDisplayFormat(
            typeQualificationStyle: SymbolDisplayTypeQualificationStyle.NameAndContainingTypesAndNamespaces);
    }
}
