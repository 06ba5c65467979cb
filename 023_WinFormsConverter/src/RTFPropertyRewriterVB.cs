/*
 * Visual Basic counterpart of the C# Rtf rewriter: when Provider reports TelerikRTEControlType as
 * configured, it rewrites assignment statements that use X.Y.Rtf on a qualifying control. Writes
 * become assignments to X.Y.Document from RtfFormatProvider().Import of the old value. Reads
 * become RtfFormatProvider().Export of Y.Document. Line-ending trivia is handled explicitly
 * because a VB statement ends at its newline.
 */
using System;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Formatting;
using Microsoft.CodeAnalysis.VisualBasic;
using Microsoft.CodeAnalysis.VisualBasic.Syntax;

namespace WinFormsConverter
{
    public class RTFPropertyRewriterVB : VisualBasicSyntaxRewriter, ITypeConsumer
    {
        private const string RTFProperty = "Rtf";
        private const string RTEControlType = "System.Windows.Forms.RichTextBox";
        private const string TelerikRTEControlType = "Telerik.WinControls.UI.RadRichTextEditor";
        private readonly SemanticModel model;
        private readonly ILogger logger;
        public INodeProvider Provider { get; set; }
        public RTFPropertyRewriterVB(SemanticModel model,INodeProvider provider,ILogger logger) : base(false)
        {
            this.model = model;
            this.Provider = provider;
            this.logger = logger;
        }

        /// <summary>
        /// VB assignments are statements rather than expressions; unlike the C# rewriter, only the
        /// X.Y.Rtf form is recognised here, not a bare Y.Rtf.
        /// </summary>
        public override SyntaxNode VisitAssignmentStatement(AssignmentStatementSyntax node)
        {
            string constructorExpressionType = Provider.RootNode.ContainsTypeToConvert(TelerikRTEControlType);
            bool isConfigured = !string.IsNullOrEmpty(constructorExpressionType);
            if (!isConfigured)
            {
                return base.VisitAssignmentStatement(node);
            }

            //Document var
            if (node.Left is MemberAccessExpressionSyntax memberAccessExp)
            {
                string memberName = memberAccessExp.Name.WithoutLeadingTrivia().ToFullString().Trim();

                if (RTFProperty == memberName)
                {
                    MemberAccessExpressionSyntax rtfTypeMemberAccess = memberAccessExp.Expression as MemberAccessExpressionSyntax;

                    var txtName = rtfTypeMemberAccess?.Name;
                    if (isConfigured && txtName != null &&
                        (model.GetTypeInfo(txtName).Type.ToDisplayString() == TelerikRTEControlType ||
                         model.GetTypeInfo(txtName).Type.ToDisplayString() == RTEControlType))
                    {
                        var initilizerWithDocuemntFormatprovider = node.Right;

                        // The statement's trailing line break belongs to the right expression's
                        // full text, so it is trimmed before the closing parenthesis and added
                        // back afterwards; otherwise the parenthesis would land on the next line.
                        var expressionToCreateDocIworks = "new Telerik.WinForms.Documents.FormatProviders.Rtf.RtfFormatProvider().Import(" + initilizerWithDocuemntFormatprovider.ToFullString().TrimEnd('\r','\n') + ")\r\n";

                        ExpressionSyntax expression = SyntaxFactory.ParseExpression(expressionToCreateDocIworks);
                        var newName = SyntaxFactory.IdentifierName("Document");
                        // Returning here skips the visit of the rewritten statement's children.
                        var testItem = node.WithLeft(memberAccessExp.WithName(newName)).WithRight(expression);
                        return testItem;
                    }

                }
            }

            //Text var
            if (node.Right is MemberAccessExpressionSyntax accessExpressionSyntax)
            {
                string memberName = accessExpressionSyntax.Name.WithoutLeadingTrivia().ToFullString().Trim();
                if (RTFProperty == memberName)
                {
                    MemberAccessExpressionSyntax rtfTypeMemberAccess = accessExpressionSyntax.Expression as MemberAccessExpressionSyntax;
                    var txtName = rtfTypeMemberAccess?.Name;
                    if (isConfigured && txtName != null && (model.GetTypeInfo(txtName).Type.ToDisplayString() == TelerikRTEControlType ||
                                         model.GetTypeInfo(txtName).Type.ToDisplayString() == RTEControlType))
                    {
                        // For example, s = Me.rtb.Rtf becomes s = new
                        // ...RtfFormatProvider().Export( rtb.Document ), keeping only the name
                        // before Rtf.
                        var expressionToCreateDocIworks = "new Telerik.WinForms.Documents.FormatProviders.Rtf.RtfFormatProvider().Export( " + txtName + ".Document )";

                        ExpressionSyntax expression = SyntaxFactory.ParseExpression(expressionToCreateDocIworks);

                        // The old right side's trailing trivia, including the newline, is moved
                        // onto the new expression so that the statement still ends its line.
                        var testItem1 = node.WithRight(expression.WithTrailingTrivia(node.Right.GetTrailingTrivia()));

                        return testItem1;
                    }
                }
            }
            // With no match, the default visit rewrites the children.
            return base.VisitAssignmentStatement(node);
        }

        /// <summary>
        /// Display format that qualifies a type name with its containing types and namespaces.
        /// </summary>
        private static readonly SymbolDisplayFormat fullyQialifiedDisplayFormat =
            new SymbolDisplayFormat(typeQualificationStyle: SymbolDisplayTypeQualificationStyle.NameAndContainingTypesAndNamespaces);

    }
}
