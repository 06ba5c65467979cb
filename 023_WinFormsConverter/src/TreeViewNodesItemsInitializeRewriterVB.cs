/*
 * Does the Visual Basic counterpart of the C# rewrite. Array creation expressions whose element
 * type is the WinForms TreeNode get the Telerik RadTreeNode type instead, provided the root node
 * reports a TreeView to convert. Matches are logged and replaced, and any other node goes to the
 * base rewriter.
 */
namespace WinFormsConverter
{
	using Microsoft.CodeAnalysis;
	using Microsoft.CodeAnalysis.VisualBasic;
	using Microsoft.CodeAnalysis.VisualBasic.Syntax;

	public class TreeViewNodesItemsInitializeRewriterVB : VisualBasicSyntaxRewriter, ITypeConsumer
	{
		private const string TreeViewType = "System.Windows.Forms.TreeView";
		private const string RadTreeViewType = "Telerik.WinControls.UI.RadTreeView";
		private const string TreeNodeType = "System.Windows.Forms.TreeNode";
		private const string RadTreeNodeType = "Telerik.WinControls.UI.RadTreeNode";

		private readonly SemanticModel model;
		private readonly ILogger logger;
		public INodeProvider Provider { get; set; }

		public TreeViewNodesItemsInitializeRewriterVB(SemanticModel model, INodeProvider provider, ILogger logger)
		{
			this.model = model;
			this.Provider = provider;
			this.logger = logger;
		}

		public override SyntaxNode VisitArrayCreationExpression(ArrayCreationExpressionSyntax node)
		{
			var treeViewUsageActive = this.Provider.RootNode.ContainsTypeToConvert(TreeViewType);
			var typeToConvertExists = !string.IsNullOrEmpty(treeViewUsageActive);

			// In VB the creation node's Type holds the element type, so New TreeNode() { ... }
			// resolves to TreeNode here and matches without a separate array-type check.
			var varType = this.model.GetTypeInfo(node.Type).Type;

			if (typeToConvertExists && varType != null && varType.ToDisplayString() == TreeNodeType)
			{
				logger.Log(node, $"Changed {TreeNodeType} with {RadTreeNodeType}");

				// Offset 0 with consumeFullText true parses the whole qualified name. The returned
				// node is not visited further by this rewriter, so its bounds and initializer are
				// kept as they were.
				TypeSyntax newLeftTypeSyntax = SyntaxFactory.ParseTypeName(RadTreeNodeType, 0, true);
				ArrayCreationExpressionSyntax newNode = node.WithType(newLeftTypeSyntax);
				return newNode;
			}

			return base.VisitArrayCreationExpression(node);
		}

		private static readonly SymbolDisplayFormat fullyQialifiedDisplayFormat = new SymbolDisplayFormat(
			SymbolDisplayGlobalNamespaceStyle.Omitted,
			SymbolDisplayTypeQualificationStyle.NameAndContainingTypesAndNamespaces);
	}
}
