/*
 * Retypes new ToolStripItem[] arrays to RadItem arrays when they appear in a statement whose
 * identifier resolves to a RadMenu or RadMenuItem type. The two overrides cooperate through the
 * visitedNode field. VisitExpressionStatement records a qualifying statement before the base call
 * descends into it, and VisitArrayType, reached during that descent, swaps the element type if the
 * array type lies inside the recorded statement, then clears the field. The visits must run in
 * this order.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using System;

namespace WinFormsConverter
{
    internal class MenuItemsInitializeRewriter : CSharpSyntaxRewriter, ITypeConsumer
    {
        /// <summary>
        /// Fully qualified names compared with the display text produced by
        /// fullyQialifiedDisplayFormat.
        /// </summary>
        private const string RadMenuType = "Telerik.WinControls.UI.RadMenu";
        private const string RadMenuItemsType = "Telerik.WinControls.UI.RadMenuItem";
        /// <summary>
        /// Holds the statement recorded by VisitExpressionStatement until VisitArrayType consumes
        /// it; it stays set while no matching array type is visited.
        /// </summary>
        private ExpressionStatementSyntax visitedNode;
        private readonly SemanticModel model;
        private readonly ILogger logger;
        public INodeProvider Provider { get; set; }

        public MenuItemsInitializeRewriter(SemanticModel model, INodeProvider provider, ILogger logger) : base(false)
        {
            this.model = model;
            this.Provider = provider;
            this.logger = logger;
        }

        public override SyntaxNode VisitExpressionStatement(ExpressionStatementSyntax node)
        {
            var arrayNode = Utility.FindChildNode<ArrayCreationExpressionSyntax>(node);
            if (arrayNode != null)
            { 
                var arrayTypeNode = Utility.FindChildNode<ArrayTypeSyntax>(arrayNode);
                var elementType = this.model.GetTypeInfo(arrayTypeNode.ElementType).Type;
                if (arrayTypeNode != null && elementType != null && elementType.ToDisplayString() == "System.Windows.Forms.ToolStripItem")
                {
                    // The identifier returned by FindChildNode supplies the left-hand type; only
                    // the two menu types mark the statement.
                    var simpleNameNode = Utility.FindChildNode<IdentifierNameSyntax>(node);
                    var leftType = model.GetTypeInfo(simpleNameNode);
                    // The null-conditional operator yields null for an untyped identifier, and
                    // null matches neither constant.
                    string leftFullDisplayText = leftType.Type?.ToDisplayString(fullyQialifiedDisplayFormat);
                    if (leftFullDisplayText == RadMenuType || leftFullDisplayText == RadMenuItemsType)
                    {
                        visitedNode = node;
                    }
                }
            }
            return base.VisitExpressionStatement(node);
        }

        public override SyntaxNode VisitArrayType(ArrayTypeSyntax node)
        {
            var elementType = this.model.GetTypeInfo(node.ElementType).Type;
            // Requiring an array creation parent limits the change to new ToolStripItem[]
            // expressions, not declared array types.
            if (elementType != null && elementType.ToDisplayString() == "System.Windows.Forms.ToolStripItem" &&
                node.Parent is ArrayCreationExpressionSyntax)
            {
                if (Utility.FindParentNode(node, visitedNode))
                {
                    // Clearing the field before returning means a later ToolStripItem array needs
                    // its statement to be recorded again.
                    visitedNode = null;
                    var type = SyntaxFactory.ParseTypeName("Telerik.WinControls.RadItem");
                    this.logger.Log(node, string.Format("Changed System.Windows.Forms.ToolStripItem[] with Telerik.WinControls.RadItem[]"));
                    // Only the element type is replaced, so the rank specifiers and initializer
                    // stay as they were.
                    var root = node.WithElementType(type);
                    return root;                    
                }
            }

            return base.VisitArrayType(node);
        }

        private static readonly SymbolDisplayFormat fullyQialifiedDisplayFormat = new SymbolDisplayFormat(
            typeQualificationStyle: SymbolDisplayTypeQualificationStyle.NameAndContainingTypesAndNamespaces);
    }
}
