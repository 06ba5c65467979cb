/*
 * Visual Basic counterpart of the menu items rewriter, retyping ToolStripItem arrays to RadItem
 * inside statements whose identifier is a RadMenu or RadMenuItem. VisitExpressionStatement records
 * a qualifying statement in visitedNode before descending. VisitArrayCreationExpression then
 * replaces the array's type if the creation lies within that statement and clears the field. In
 * Visual Basic the element type appears as a qualified name inside the array creation, so
 * detection looks for that name rather than an array type node.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.VisualBasic;
using Microsoft.CodeAnalysis.VisualBasic.Syntax;
using System;

namespace WinFormsConverter
{
    public class MenuItemsInitializeRewriterVB : VisualBasicSyntaxRewriter, ITypeConsumer
    {
        private const string RadMenuType = "Telerik.WinControls.UI.RadMenu";
        private const string RadMenuItemsType = "Telerik.WinControls.UI.RadMenuItem";
        /// <summary>
        /// Set by VisitExpressionStatement and cleared by VisitArrayCreationExpression after one
        /// replacement.
        /// </summary>
        private ExpressionStatementSyntax visitedNode;
        private readonly SemanticModel model;
        private readonly ILogger logger;
        public INodeProvider Provider { get; set; }

        public MenuItemsInitializeRewriterVB(SemanticModel model, INodeProvider provider, ILogger logger) : base(false)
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
                // The qualified name inside the array creation, such as
                // System.Windows.Forms.ToolStripItem, identifies the element type.
                var arrayTypeNode = Utility.FindChildNode<QualifiedNameSyntax>(arrayNode);
                if (arrayTypeNode != null && this.model.GetTypeInfo(arrayTypeNode).Type.ToDisplayString() == "System.Windows.Forms.ToolStripItem")
                {
                    var simpleNameNode = Utility.FindChildNode<IdentifierNameSyntax>(node);
                    var leftType = model.GetTypeInfo(simpleNameNode);
                    // An untyped identifier gives null, which matches neither constant.
                    string leftFullDisplayText = leftType.Type?.ToDisplayString(fullyQialifiedDisplayFormat);
                    if (leftFullDisplayText == RadMenuType || leftFullDisplayText == RadMenuItemsType)
                    {
                        visitedNode = node;
                    }
                }
            }
            return base.VisitExpressionStatement(node);
        }

        public override SyntaxNode VisitArrayCreationExpression(ArrayCreationExpressionSyntax node)
        {
            // In a Visual Basic array creation the Type node is the element type, so its display
            // name is compared directly.
            var elementType = this.model.GetTypeInfo(node.Type).Type;
            if (elementType != null && elementType.ToDisplayString() == "System.Windows.Forms.ToolStripItem" &&
                node.Parent is SimpleArgumentSyntax)
            {
                if (Utility.FindParentNode(node, visitedNode))
                {
                    visitedNode = null;
                    var type = SyntaxFactory.ParseTypeName("Telerik.WinControls.RadItem");
                    this.logger.Log(node, string.Format("Changed System.Windows.Forms.ToolStripItem[] with Telerik.WinControls.RadItem[]"));
                    // WithType swaps the element type and keeps the bounds and initializer.
                    var root = node.WithType(type);
                    return root;
                }
            }

            return base.VisitArrayCreationExpression(node);
        }

        private static readonly SymbolDisplayFormat fullyQialifiedDisplayFormat = new SymbolDisplayFormat(
            typeQualificationStyle: SymbolDisplayTypeQualificationStyle.NameAndContainingTypesAndNamespaces);
    }
}
