/*
 * Rewrites Visual Basic assignment statements that read or write a tab control's SelectedIndex so
 * that they use SelectedPage and the Pages collection. Like the C# version, it acts only when
 * Provider's root node reports RadPageViewType as a type to convert and the semantic model
 * resolves the qualified control to TabControlType or RadPageViewType. Visual Basic indexes with
 * parentheses and ends statements at line breaks, so the generated text uses Pages(...) and
 * supplies its own line ending.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Options;
using Microsoft.CodeAnalysis.Formatting;
using Microsoft.CodeAnalysis.VisualBasic;
using Microsoft.CodeAnalysis.VisualBasic.Syntax;
using MSBuildWorkspace = Microsoft.CodeAnalysis.MSBuild.MSBuildWorkspace;
using VisualBasicExtensions = Microsoft.CodeAnalysis.VisualBasic.VisualBasicExtensions;

namespace WinFormsConverter
{
    public class TabControlRewriterVB : VisualBasicSyntaxRewriter, ITypeConsumer
    {
        const string SelectedIndex = "SelectedIndex";
        const string SelectedPage = "SelectedPage";
        const string TabControlType = "System.Windows.Forms.TabControl";
        const string RadPageViewType = "Telerik.WinControls.UI.RadPageView";
        private readonly SemanticModel model;
        private readonly ILogger logger;
        private static readonly SymbolDisplayFormat fullyQialifiedDisplayFormat =
            new SymbolDisplayFormat(globalNamespaceStyle: SymbolDisplayGlobalNamespaceStyle.Omitted,
                                     genericsOptions: SymbolDisplayGenericsOptions.None,
                                     typeQualificationStyle: SymbolDisplayTypeQualificationStyle.NameAndContainingTypesAndNamespaces);

        public INodeProvider Provider { get; set; }

        public TabControlRewriterVB(SemanticModel model, INodeProvider provider, ILogger logger)
        {
            this.model = model;
            this.Provider = provider;
            this.logger = logger;
        }

        /// <summary>
        /// AssignmentStatementSyntax is the whole Visual Basic statement. The write on the left is
        /// checked before the read on the right, and a matching statement is returned without
        /// visiting its children.
        /// </summary>
        public override SyntaxNode VisitAssignmentStatement(AssignmentStatementSyntax node)
        {
            var requiredType = Provider.RootNode.ContainsTypeToConvert(RadPageViewType);
            bool typeRequired = !string.IsNullOrEmpty(requiredType);
            if (!typeRequired)
            {
                return base.VisitAssignmentStatement(node);
            }

            if (node.Left is MemberAccessExpressionSyntax)
            {
                var left = node.Left as MemberAccessExpressionSyntax;
                var name = left.Name.WithoutLeadingTrivia().ToFullString().Trim();
                if (SelectedIndex == name)
                {
                    var tabControl = left.Expression as MemberAccessExpressionSyntax;
                    var tabControlName = tabControl?.Name;
                    // As in the C# version, only a qualified receiver such as Me.TabControl1 is
                    // matched, and its type comes from the last name.
                    if (typeRequired && tabControlName != null &&
                        (model.GetTypeInfo(tabControlName).Type?.ToDisplayString() == RadPageViewType ||
                        model.GetTypeInfo(tabControlName).Type?.ToDisplayString() == TabControlType))
                    {
                        var rightSide = node.Right;
                        if (Utility.IsDesignerFile(node))
                        {
                        }
                        // The right side's trailing line break is trimmed so that it does not land
                        // inside the parentheses, and CRLF is appended after them so the statement
                        // still ends its line. For example, Me.TabControl1.SelectedIndex = 2
                        // becomes Me.TabControl1.SelectedPage = TabControl1.Pages(2).
                        var right = SyntaxFactory.ParseExpression($"{tabControlName}.Pages({rightSide.ToFullString().TrimEnd(new[] { '\r', '\n', })})\r\n", 0, true);
                        var replacementName = SyntaxFactory.IdentifierName(SelectedPage);
                        AssignmentStatementSyntax replacement = node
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
                    // Unlike the write branch and the C# version, the read keeps the full receiver
                    // text. For example, x = Me.TabControl1.SelectedIndex becomes x =
                    // Me.TabControl1.Pages.IndexOf(Me.TabControl1.SelectedPage), and only the
                    // right side is replaced.
                    if (typeRequired && tabControlName != null &&
                        (model.GetTypeInfo(tabControlName).Type?.ToDisplayString() == RadPageViewType ||
                        model.GetTypeInfo(tabControlName).Type?.ToDisplayString() == TabControlType))
                    {
                        // The right side becomes the index of the selected page; it takes the
                        // trivia of the original right side, so it keeps its own end of line.
                        var right = SyntaxFactory.ParseExpression($"{tabControl}.Pages.IndexOf({tabControl}.{SelectedPage})", 0, true)
                            .WithTriviaFrom(node.Right);
                        AssignmentStatementSyntax replacement = node
                            .WithRight(right);
                        return replacement;
                    }
                }
            }
            // Statements with no matching SelectedIndex, or whose receiver resolves to another
            // type, are handed to the base visitor unchanged.
            return base.VisitAssignmentStatement(node);
        }
    }
}
