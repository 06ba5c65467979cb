/*
 * Strips C# object creations that wrap an assignment's value when the created type is listed for
 * syntax removal, leaving only the first constructor argument. VisitAssignmentExpression inspects
 * only an object creation that is a direct child of the assignment, resolves its type through the
 * semantic model and asks Provider.RootNode.ContainsSyntaxToRemove about it. If
 * System.EventHandler is listed, "button1.Click += new System.EventHandler(button1_Click);"
 * becomes "button1.Click += button1_Click;".
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Formatting;
using System.Linq;
using Syntax = Microsoft.CodeAnalysis.CSharp.Syntax;

namespace WinFormsConverter
{
    /// <summary>
    /// This is the special traverser which replaces object creations in assignment expressions
    /// with their first argument when the created type is marked for removal
    /// </summary>
    public class AssignmentExpressionRewriter : CSharpSyntaxRewriter, ITypeConsumer
    {
        readonly SemanticModel model;
        readonly ILogger logger;

        public INodeProvider Provider { get; set; }
        public AssignmentExpressionRewriter(SemanticModel model, INodeProvider provider, ILogger logger)
        {
            this.model = model;
            this.Provider = provider;
            this.logger = logger;
        }
        public override SyntaxNode VisitAssignmentExpression(AssignmentExpressionSyntax node)
        {
            var varType = node.ChildNodes().OfType<Syntax.ObjectCreationExpressionSyntax>().FirstOrDefault();

            if (varType != null)
            {
                var typeInfo = model.GetTypeInfo(varType);
                var variableType = typeInfo.Type.ToDisplayString(fullyQialifiedDisplayFormat);
                var newtype = Provider.RootNode.ContainsSyntaxToRemove(variableType);
                // A creation with no arguments is kept, since there is nothing to put in its
                // place.
                if (!string.IsNullOrEmpty(newtype) && varType.ArgumentList.Arguments.Any())
                {
                    var varName = node.Left?.ToString().ClearComponentName();
                    // An assignment whose left side, after ClearComponentName, is exactly "Load"
                    // keeps its creation.
                    if (varName == "Load") { return base.VisitAssignmentExpression(node); }

                    // Only the first argument survives; any further arguments are dropped.
                    var argument = varType.ArgumentList.Arguments[0];
                    logger.Log(node, "Changed " + argument.Expression?.ToString());
                    // The argument loses its leading trivia and is marked for Roslyn's Formatter
                    // to re-space; the changed assignment is returned without visiting its
                    // children.
                    return node.ReplaceNode(varType, argument.Expression.WithoutLeadingTrivia().WithAdditionalAnnotations(Formatter.Annotation));
                }
            }
            return base.VisitAssignmentExpression(node);
        }
          
        static readonly SymbolDisplayFormat fullyQialifiedDisplayFormat =
                new SymbolDisplayFormat(
                    SymbolDisplayGlobalNamespaceStyle.Omitted,
                    SymbolDisplayTypeQualificationStyle.NameAndContainingTypesAndNamespaces);
    }
}
