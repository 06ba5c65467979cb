/*
 * Rewrites C# syntax so that reads and writes of a tab control's SelectedIndex go through
 * SelectedPage and the Pages collection instead. VisitAssignmentExpression and
 * VisitBinaryExpression first ask Provider's root node whether RadPageViewType is a type to
 * convert, and leave the node to the base visitor when the answer is empty;
 * VisitVariableDeclaration does not make that check. A candidate is rewritten only when the
 * semantic model resolves the control's name to TabControlType or RadPageViewType. A rewritten
 * node is returned directly, so the base visitor does not descend into it.
 */
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Options;
using Microsoft.CodeAnalysis.Formatting;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using CSharpExtensions = Microsoft.CodeAnalysis.CSharp.CSharpExtensions;
using MSBuildWorkspace = Microsoft.CodeAnalysis.MSBuild.MSBuildWorkspace;

namespace WinFormsConverter
{
    public class TabControlRewriter : CSharpSyntaxRewriter, ITypeConsumer
    {
        /// <summary>
        /// The two type constants are compared with ToDisplayString output, which gives the
        /// namespace-qualified name without a global:: prefix; an unresolved type yields null and
        /// matches neither.
        /// </summary>
        const string SelectedIndex = "SelectedIndex";
        const string SelectedPage = "SelectedPage";
        const string TabControlType = "System.Windows.Forms.TabControl";
        const string RadPageViewType = "Telerik.WinControls.UI.RadPageView";
        /// <summary>
        /// GetTypeInfo is only valid for nodes of the tree this model was built from, so the
        /// rewriter must visit that same tree.
        /// </summary>
        private readonly SemanticModel model;
        private readonly ILogger logger;
        private static readonly SymbolDisplayFormat fullyQialifiedDisplayFormat =
            new SymbolDisplayFormat(globalNamespaceStyle: SymbolDisplayGlobalNamespaceStyle.Omitted,
                                     genericsOptions: SymbolDisplayGenericsOptions.None,
                                     typeQualificationStyle: SymbolDisplayTypeQualificationStyle.NameAndContainingTypesAndNamespaces);

        /// <summary>
        /// Read again on each assignment and comparison visit, so a new value takes effect on the
        /// next node visited.
        /// </summary>
        public INodeProvider Provider { get; set; }

        public TabControlRewriter(SemanticModel model, INodeProvider provider, ILogger logger)
        {
            this.model = model;
            this.Provider = provider;
            this.logger = logger;
        }

        /// <summary>
        /// Handles writes, with SelectedIndex on the left, and reads, with it on the right. The
        /// left side is tested first, so in a.SelectedIndex = b.SelectedIndex only the write is
        /// rewritten.
        /// </summary>
        public override SyntaxNode VisitAssignmentExpression(AssignmentExpressionSyntax node)
        {
            var requiredType = Provider.RootNode.ContainsTypeToConvert(RadPageViewType);
            // An empty or null answer means the tree has nothing to convert to RadPageViewType,
            // and the assignment is passed on to the base visitor unchanged.
            bool typeRequired = !string.IsNullOrEmpty(requiredType);
            if (!typeRequired)
            {
                return base.VisitAssignmentExpression(node);
            }

            if (node.Left is MemberAccessExpressionSyntax)
            {
                var left = node.Left as MemberAccessExpressionSyntax;
                // Trivia is stripped and the text trimmed so that a member name written across
                // lines or with comments still compares equal to the constant.
                var name = left.Name.WithoutLeadingTrivia().ToFullString().Trim();
                if (SelectedIndex == name)
                {
                    // This is the qualified form, such as this.tabControl1.SelectedIndex, whose
                    // type is looked up from the last name alone.
                    var tabControl = left.Expression as MemberAccessExpressionSyntax;
                    if (tabControl != null)
                    {
                        var tabControlName = tabControl?.Name;
                        if (typeRequired &&
                            (model.GetTypeInfo(tabControlName).Type?.ToDisplayString() == RadPageViewType ||
                            model.GetTypeInfo(tabControlName).Type?.ToDisplayString() == TabControlType))
                        {
                            var rightSide = node.Right;
                            // For example, this.tabControl1.SelectedIndex = 2 becomes
                            // this.tabControl1.SelectedPage = tabControl1.Pages[2]. The index text
                            // keeps its full trivia, and consumeFullText makes the parse take the
                            // whole string.
                            var right = SyntaxFactory.ParseExpression($"{tabControlName}.Pages[{rightSide.ToFullString()}]", 0, null, true);
                            var replacementName = SyntaxFactory.IdentifierName(SelectedPage);
                            AssignmentExpressionSyntax replacement = node
                                .WithLeft(left.WithName(replacementName))
                                .WithRight(right);
                            // Returning here skips the base visit, so expressions inside the
                            // original right side are not rewritten further.
                            return replacement;
                        }
                    }

                    // This is the unqualified form, such as tabControl1.SelectedIndex = i, which
                    // becomes tabControl1.SelectedPage = tabControl1.Pages[i]. A qualified
                    // receiver whose type check failed also reaches this point, but the cast then
                    // yields null.
                    var tabControlIdentifier = left.Expression as IdentifierNameSyntax;
                    if (tabControlIdentifier != null)
                    {
                        var identifierType = model.GetTypeInfo(tabControlIdentifier).Type;
                        // && binds tighter than ||, so the TabControl comparison carries its own
                        // null check.
                        if (typeRequired && identifierType != null && identifierType.ToDisplayString() == RadPageViewType ||
                            identifierType?.ToDisplayString() == TabControlType)
                        {
                            var rightSide = node.Right;
                            var right = SyntaxFactory.ParseExpression($"{tabControlIdentifier}.Pages[{rightSide.ToFullString()}]", 0, null, true);
                            var replacementName = SyntaxFactory.IdentifierName(SelectedPage);
                            AssignmentExpressionSyntax replacement = node
                                .WithLeft(left.WithName(replacementName))
                                .WithRight(right);
                            return replacement;
                        }
                    }
                }
            }
            else if (node.Right is MemberAccessExpressionSyntax)
            {
                var name = (node.Right as MemberAccessExpressionSyntax).Name.WithoutLeadingTrivia().ToFullString().Trim();
                if (SelectedIndex == name)
                {
                    var tabControl = (node.Right as MemberAccessExpressionSyntax).Expression as MemberAccessExpressionSyntax;
                    var tabControlName = tabControl?.Name;
                    if (typeRequired && tabControlName != null &&
                        (model.GetTypeInfo(tabControlName).Type?.ToDisplayString() == RadPageViewType ||
                        model.GetTypeInfo(tabControlName).Type?.ToDisplayString() == TabControlType))
                    {
                        var leftSide = node.Left;
                        // The left side is kept and the read becomes an index lookup; x =
                        // tabControl1.SelectedIndex becomes x =
                        // tabControl1.Pages.IndexOf(tabControl1.SelectedPage).
                        var replacementName = SyntaxFactory.IdentifierName(SelectedPage);
                        // Trivia is removed so that line breaks or comments around the original
                        // read do not end up inside the IndexOf parentheses. The outer trivia is
                        // restored from node.Right afterwards.
                        var selectedPage = (node.Right as MemberAccessExpressionSyntax).WithName(replacementName).WithoutTrivia();
                        var right = SyntaxFactory.ParseExpression($"{tabControlName}.Pages.IndexOf({selectedPage.ToFullString()})", 0, null, true);
                        AssignmentExpressionSyntax replacement = node
                            .WithRight(right.WithTriviaFrom(node.Right))
                            .WithLeft(leftSide);
                        return replacement;
                    }
                }
            }
            return base.VisitAssignmentExpression(node);
        }

        /// <summary>
        /// Only == and != are rewritten, so that a test of the index becomes a test of the page.
        /// For example, this.tabControl1.SelectedIndex == 0 becomes this.tabControl1.SelectedPage
        /// == tabControl1.Pages[0].
        /// </summary>
        public override SyntaxNode VisitBinaryExpression(BinaryExpressionSyntax node)
        {
            var requiredType = Provider.RootNode.ContainsTypeToConvert(RadPageViewType);
            bool typeRequired = !string.IsNullOrEmpty(requiredType);
            if (!typeRequired)
            {
                return base.VisitBinaryExpression(node);
            }

            if (node.Kind() != SyntaxKind.EqualsExpression && node.Kind() != SyntaxKind.NotEqualsExpression)
            {
                return base.VisitBinaryExpression(node);
            }

            if (node.Left is MemberAccessExpressionSyntax)
            {
                var left = node.Left as MemberAccessExpressionSyntax;
                var name = left.Name.WithoutLeadingTrivia().ToFullString().Trim();
                if (SelectedIndex == name)
                {
                    var tabControl = left.Expression as MemberAccessExpressionSyntax;
                    var tabControlName = tabControl?.Name;
                    // Only the qualified receiver form is matched here; a bare identifier such as
                    // tabControl1.SelectedIndex is left unchanged.
                    if (tabControlName != null &&
                        (model.GetTypeInfo(tabControlName).Type?.ToDisplayString() == RadPageViewType ||
                        model.GetTypeInfo(tabControlName).Type?.ToDisplayString() == TabControlType))
                    {
                        var rightSide = node.Right;
                        var right = SyntaxFactory.ParseExpression($"{tabControlName}.Pages[{rightSide.ToFullString()}]", 0, null, true);
                        var replacementName = SyntaxFactory.IdentifierName(SelectedPage);
                        BinaryExpressionSyntax replacement = node
                            .WithLeft(left.WithName(replacementName))
                            .WithRight(right);
                        return replacement;
                    }
                }
            }
            else if (node.Right is MemberAccessExpressionSyntax)
            {
                var name = (node.Right as MemberAccessExpressionSyntax).Name.WithoutLeadingTrivia().ToFullString().Trim();
                if (SelectedIndex == name)
                {
                    var tabControl = (node.Right as MemberAccessExpressionSyntax).Expression as MemberAccessExpressionSyntax;
                    var tabControlName = tabControl?.Name;
                    if (tabControlName != null)
                        if (model.GetTypeInfo(tabControlName).Type?.ToDisplayString() == RadPageViewType ||
                            model.GetTypeInfo(tabControlName).Type?.ToDisplayString() == TabControlType)
                        {
                            var leftSide = node.Left;
                            var left = SyntaxFactory.ParseExpression($"{tabControlName}.Pages[{leftSide.ToFullString()}]", 0, null, true);
                            var replacementName = SyntaxFactory.IdentifierName(SelectedPage);
                            BinaryExpressionSyntax replacement = node
                                .WithRight(
                                    (node.Right as MemberAccessExpressionSyntax).WithName(replacementName)
                                    )
                                .WithLeft(left);
                            logger.Log(node, $"Changed .SelectedIndex with .Pages[{leftSide.ToFullString()}]");
                            return replacement;
                        }
                }
            }
            return base.VisitBinaryExpression(node);
        }
        /// <summary>
        /// Rewrites initializers such as var i = this.tabControl1.SelectedIndex; to var i =
        /// tabControl1.Pages.IndexOf(tabControl1.SelectedPage);, dropping the receiver's qualifier.
        /// </summary>
        public override SyntaxNode VisitVariableDeclaration(VariableDeclarationSyntax node)
        {
            // Declarators that have no initializer, or whose initializer the parser marked as
            // missing, are never candidates.
            var declarations = node.Variables.Where(v => v.Initializer != null && !v.Initializer.IsMissing).ToList();
            var vars = node.Variables;
            bool rewriten = false;
            foreach (var declader in declarations)
            {
                if (declader.Initializer.Value is MemberAccessExpressionSyntax mae)
                {
                    var node1 = declader.Initializer.Value as MemberAccessExpressionSyntax;
                    // Only a SelectedIndex read through a qualified tab control is rewritten.
                    if (SelectedIndex != node1.Name.WithoutLeadingTrivia().ToFullString().Trim())
                        continue;
                    var tabControl = node1.Expression as MemberAccessExpressionSyntax;
                    var tabControlName = tabControl?.Name;
                    // An unqualified receiver has no MemberAccessExpressionSyntax, so
                    // tabControl1.SelectedIndex used as an initializer is skipped.
                    if (tabControlName == null)
                        continue;
                    var type = model.GetTypeInfo(tabControlName).Type?.ToDisplayString();
                    if (type == RadPageViewType || type == TabControlType)
                    {
                        // The control's name is repeated for both the collection and the page. For
                        // tabControl1, the text is
                        // tabControl1.Pages.IndexOf(tabControl1.SelectedPage).
                        string exp = tabControlName.ToString() + ".Pages.IndexOf(" + tabControlName.ToString() + ".SelectedPage)";
                        var initExpression = SyntaxFactory.ParseExpression(exp, 0, null, true);
                        // A fresh equals clause replaces the old one, so trivia that sat around
                        // the original initializer is not carried over.
                        var newDeclarator = declader.WithInitializer(SyntaxFactory.EqualsValueClause(initExpression));
                        vars = node.Variables.Replace(declader, newDeclarator);

                        if (tabControlName.ToFullString() != exp)
                            logger.Log(node, $"Changed {tabControlName.ToFullString()} with {exp}");
                        rewriten = true;
                    }
                }
            }
            // A rewritten declaration takes the type's leading trivia and the Formatter
            // annotation, so a formatting pass that targets annotated nodes can lay out the new
            // text. Any other declaration goes to the base visitor.
            SyntaxNode result;
            if (rewriten)
                result = node.WithVariables(vars).WithLeadingTrivia(node.Type.GetLeadingTrivia()).WithAdditionalAnnotations(Formatter.Annotation);
            else
                result = base.VisitVariableDeclaration(node);
            return result;
        }
    }
}
