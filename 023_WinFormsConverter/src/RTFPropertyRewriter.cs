/*
 * Rewrites C# code that reads or writes the Rtf property of a rich text control so that it goes
 * through RtfFormatProvider Import and Export calls on the control's Document property. The
 * assignment and binary visits first ask Provider.RootNode.ContainsTypeToConvert about
 * TelerikRTEControlType, and fall back to the default rewrite when it returns null or empty. The
 * semantic model resolves the type of the name just before the property, and only RTEControlType
 * or TelerikRTEControlType qualify. Each replacement is built as text and parsed back with
 * SyntaxFactory.ParseExpression, and some changes are reported through the logger.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Formatting;
using System.Linq;
namespace WinFormsConverter
{
    public class RTFPropertyRewriter : CSharpSyntaxRewriter, ITypeConsumer
    {
        private const string RTFProperty = "Rtf";
        private const string RTEControlType = "System.Windows.Forms.RichTextBox";
        private const string TelerikRTEControlType = "Telerik.WinControls.UI.RadRichTextEditor";
        /// <summary>
        /// Must be the model for the tree being rewritten, because GetTypeInfo is called on nodes
        /// of the original tree before they are replaced.
        /// </summary>
        private readonly SemanticModel model;
        private readonly ILogger logger;
        /// <summary>
        /// Passing false to the base constructor keeps the rewriter from descending into structured
        /// trivia such as documentation comments.
        /// </summary>
        public RTFPropertyRewriter(SemanticModel model,INodeProvider provider,ILogger logger) : base(false)
        {
            this.model = model;
            this.Provider = provider;
            this.logger = logger;
        }
        public INodeProvider Provider { get; set; }
        public override SyntaxNode VisitAssignmentExpression(AssignmentExpressionSyntax node)
        {
            // The check runs again for every assignment visited; a non-empty result is the only
            // signal that the conversion is configured.
            string constructorExpressionType = Provider.RootNode.ContainsTypeToConvert(TelerikRTEControlType);
            bool isConfigured = !string.IsNullOrEmpty(constructorExpressionType);
            if (!isConfigured)
            {
                return base.VisitAssignmentExpression(node);
            }

            //Document var
            if (node.Left is MemberAccessExpressionSyntax memberAccessExp)
            {
                // Leading trivia and surrounding whitespace are removed so that only the bare
                // member name is compared with RTFProperty.
                string memberName = memberAccessExp.Name.WithoutLeadingTrivia().ToFullString().Trim();

                if (RTFProperty == memberName)
                {
                    // Handles the form this.rtb.Rtf = value, where the type of the inner name
                    // (rtb) decides whether the rewrite applies.
                    if (memberAccessExp.Expression is MemberAccessExpressionSyntax booActual &&
                        (model.GetTypeInfo(booActual.Name).Type.ToDisplayString() == TelerikRTEControlType ||
                        model.GetTypeInfo(booActual.Name).Type.ToDisplayString() == RTEControlType))
                    {
                        if (isConfigured)
                        {
                            var initilizerWithDocuemntFormatprovider = node.Right;

                            // For example, this.rtb.Rtf = s becomes this.rtb.Document = new
                            // ...RtfFormatProvider().Import(s), with the right side copied in
                            // together with its trivia.
                            var expressionToCreateDocIworks = "new Telerik.WinForms.Documents.FormatProviders.Rtf.RtfFormatProvider().Import(" + initilizerWithDocuemntFormatprovider.ToFullString() + ")";

                            ExpressionSyntax expression = SyntaxFactory.ParseExpression(expressionToCreateDocIworks);
                            var newName = SyntaxFactory.IdentifierName("Document");
                            var testItem = node.WithLeft(memberAccessExp.WithName(newName)).WithRight(expression);

                            // Returning the new node here means the children of the rewritten
                            // assignment are not visited any further.
                            return testItem;
                        }

                    }
                    else if (memberAccessExp.Expression is IdentifierNameSyntax booActual2 &&
                        (model.GetTypeInfo(booActual2).Type?.ToDisplayString() == TelerikRTEControlType ||
                        model.GetTypeInfo(booActual2).Type?.ToDisplayString() == RTEControlType))
                    {
                        if (isConfigured)
                        {
                            // Same rewrite for a bare control name such as rtb.Rtf = s; here the
                            // null-conditional on Type makes an unresolved type fail the
                            // comparison instead of throwing.
                            var initilizerWithDocuemntFormatprovider = node.Right;

                            var expressionToCreateDocIworks = "new Telerik.WinForms.Documents.FormatProviders.Rtf.RtfFormatProvider().Import(" + initilizerWithDocuemntFormatprovider.ToFullString() + ")";

                            ExpressionSyntax expression = SyntaxFactory.ParseExpression(expressionToCreateDocIworks);
                            var newName = SyntaxFactory.IdentifierName("Document");
                            return node.WithLeft(memberAccessExp.WithName(newName)).WithRight(expression);
                        }

                    }
                }
            }

            //Text var
            if (node.Right is MemberAccessExpressionSyntax accessExpressionSyntax)
            {
                string memberName = accessExpressionSyntax.Name.WithoutLeadingTrivia().ToFullString().Trim();
                if (RTFProperty == memberName)
                {
                    // Only a right side of the form X.Y.Rtf is recognised; a bare Y.Rtf gives a
                    // null name and is left alone.
                    MemberAccessExpressionSyntax rtfTypeMemberAccess = accessExpressionSyntax.Expression as MemberAccessExpressionSyntax;
                    var txtName = rtfTypeMemberAccess?.Name;
                    if (txtName != null &&
                        (model.GetTypeInfo(txtName).Type.ToDisplayString() == TelerikRTEControlType ||
                        model.GetTypeInfo(txtName).Type.ToDisplayString() == RTEControlType))
                    {
                        // Only the name before Rtf is kept, so s = this.rtb.Rtf becomes s = new
                        // ...RtfFormatProvider().Export( rtb.Document ); the left side is
                        // unchanged.
                        var expressionToCreateDocIworks = "new Telerik.WinForms.Documents.FormatProviders.Rtf.RtfFormatProvider().Export( " + txtName + ".Document )";

                        ExpressionSyntax expression = SyntaxFactory.ParseExpression(expressionToCreateDocIworks);
                        var testItem1 = node.WithRight(expression);

                        return testItem1;

                    }

                }
            }

            // With no match, the default visit rewrites the children, so nested assignments are
            // still examined.
            return base.VisitAssignmentExpression(node);

        }

        /// <summary>
        /// Looks for comparisons or other binary operators that use SelectedIndex on a member of a
        /// qualifying control, and rewrites the operand pair along the same Document and Import
        /// pattern.
        /// </summary>
        public override SyntaxNode VisitBinaryExpression(BinaryExpressionSyntax node)
        {
            string constructorExpressionType = Provider.RootNode.ContainsTypeToConvert(TelerikRTEControlType);
            bool isConfigured = !string.IsNullOrEmpty(constructorExpressionType);
            if (!isConfigured)
            {
                return base.VisitBinaryExpression(node);
            }

            // The right operand is checked only when the left operand is not a member access at
            // all.
            if (node.Left is MemberAccessExpressionSyntax memberAccessExp)
            {
                string memberName = memberAccessExp.Name.WithoutLeadingTrivia().ToFullString().Trim();

                if ("SelectedIndex" == memberName)
                {
                    MemberAccessExpressionSyntax booActual = memberAccessExp.Expression as MemberAccessExpressionSyntax;
                    SimpleNameSyntax variableName = booActual?.Name;
                    if (variableName != null &&
                        (model.GetTypeInfo(variableName).Type.ToDisplayString() == TelerikRTEControlType ||
                        model.GetTypeInfo(variableName).Type.ToDisplayString() == RTEControlType))
                    {
                        //given text
                        var initilizerWithDocuemntFormatprovider = node.Right;

                        // format the assigment of rtf to text  => for vb this <> for cs()
                        var expressionToCreateDocIworks = variableName + "new Telerik.WinForms.Documents.FormatProviders.Rtf.RtfFormatProvider().Import(" + initilizerWithDocuemntFormatprovider.ToFullString() + ")";
                        // The parsed text is the control's name immediately followed by the Import
                        // call over the right operand's full text, while the left operand's member
                        // is renamed to Document.
                        ExpressionSyntax expression = SyntaxFactory.ParseExpression(expressionToCreateDocIworks);
                        var newName = SyntaxFactory.IdentifierName("Document");
                        var testItem = node.WithLeft(memberAccessExp.WithName(newName)).WithRight(expression);
                        return testItem;
                    }

                }
            }
            else
            if (node.Right is MemberAccessExpressionSyntax accessExpressionSyntax)
            {
                string memberName = accessExpressionSyntax.Name.WithoutLeadingTrivia().ToFullString().Trim();
                if ("SelectedIndex" == memberName)
                {
                    MemberAccessExpressionSyntax booActualParent = accessExpressionSyntax.Expression as MemberAccessExpressionSyntax;
                    SimpleNameSyntax maybeVariableType = booActualParent?.Name;

                    if (maybeVariableType != null)
                    {
                        string variableType = model.GetTypeInfo(maybeVariableType).Type.ToDisplayString();
                        if (variableType == TelerikRTEControlType || variableType == RTEControlType)
                        {
                            // format the assigment of text to rtf => for vb this <> for cs()

                            var initilizerWithDocuemntFormatprovider = node.Left;

                            var expressionToCreateDocIworks = maybeVariableType + "new Telerik.WinForms.Documents.FormatProviders.Rtf.RtfFormatProvider().Import(" + initilizerWithDocuemntFormatprovider.ToFullString() + ")";
                            ExpressionSyntax expression = SyntaxFactory.ParseExpression(expressionToCreateDocIworks);
                            var newName = SyntaxFactory.IdentifierName("Document");
                            // Mirror image of the left-side case: the right operand's member
                            // becomes Document and the left operand is replaced by the parsed
                            // Import text built from its own old text.
                            var testItem = node.WithRight(((MemberAccessExpressionSyntax)node.Right).WithName(newName)).WithLeft(expression);
                            logger.Log(node, string.Format("Changed Rtf with Docuements", initilizerWithDocuemntFormatprovider.ToFullString()));

                            return testItem;
                        }
                    }
                }
            }
            return base.VisitBinaryExpression(node);

        }

        /// <summary>
        /// Rewrites declarations such as var s = this.rtb.Rtf into an Export of rtb.Document; this
        /// visit does not consult the Provider configuration.
        /// </summary>
        public override SyntaxNode VisitVariableDeclaration(VariableDeclarationSyntax node)
        {
            // Declarators whose initializer is missing, as parse error recovery produces, are
            // skipped.
            var initializedVariables = node.Variables
                .Where(v => v.Initializer != null && !v.Initializer.IsMissing).ToList();
            var variables = node.Variables;
            var isModified = false;
            foreach (var variable in initializedVariables)
            {
                if (variable.Initializer.Value is MemberAccessExpressionSyntax)
                {

                    var must = variable.Initializer.Value as MemberAccessExpressionSyntax;
                    // Only initializers of the form X.Y.Rtf qualify; Y is the name whose type is
                    // resolved.
                    var variableName = (must.Expression as MemberAccessExpressionSyntax)?.Name;
                    if (variableName == null)
                    {
                        continue;
                    }

                    // ToString excludes trivia, so the member name is compared without surrounding
                    // whitespace.
                    if (must.Name.ToString() != RTFProperty)
                    {
                        continue;
                    }
                    string type = model.GetTypeInfo(variableName).Type.ToDisplayString();
                    if (type == TelerikRTEControlType || type == RTEControlType)
                    {
                        var formatStringName = "new Telerik.WinForms.Documents.FormatProviders.Rtf.RtfFormatProvider().Export( " + variableName + ".Document )";
                        var expression = SyntaxFactory.ParseExpression(formatStringName);

                        var inictor = variable.WithInitializer(SyntaxFactory.EqualsValueClause(expression));
                        // Replace locates the declarator by its original node in node.Variables.
                        variables = node.Variables.Replace(variable, inictor);
                        // The change is logged only when the new initializer text differs from the
                        // control name.
                        if(variableName.ToFullString()!=formatStringName)
                            logger.Log(node, string.Format("Changed {0} with {1}", variableName.ToFullString(), formatStringName));

                        isModified = true;
                    }
                }
            }
            if (isModified)
            {
                // The declaration takes the type's leading trivia, and Formatter.Annotation marks
                // it so that a later formatting pass over annotated nodes normalises its
                // whitespace; the children are not visited again.
                return node.WithVariables(variables).WithLeadingTrivia(node.Type.GetLeadingTrivia())
                    .WithAdditionalAnnotations(Formatter.Annotation);
            }
            return base.VisitVariableDeclaration(node);
        }
        /// <summary>
        /// Display format that qualifies a type name with its containing types and namespaces.
        /// </summary>
        private static readonly SymbolDisplayFormat fullyQialifiedDisplayFormat =
            new SymbolDisplayFormat(typeQualificationStyle: SymbolDisplayTypeQualificationStyle.NameAndContainingTypesAndNamespaces);

    }
}
