/*
 * Rewrites C# array creations of WinForms tree nodes so that their element type becomes the
 * Telerik tree node, but only when the root node reports a TreeView to convert. Each visited array
 * type is checked through the semantic model. Matching ones are logged and rebuilt; all others go
 * to the base rewriter.
 */
namespace WinFormsConverter
{
	using Microsoft.CodeAnalysis;
	using Microsoft.CodeAnalysis.CSharp;
	using Microsoft.CodeAnalysis.CSharp.Syntax;

	public class TreeViewNodesItemsInitializeRewriter : CSharpSyntaxRewriter, ITypeConsumer
	{
		private const string TreeViewType = "System.Windows.Forms.TreeView";
		private const string RadTreeViewType = "Telerik.WinControls.UI.RadTreeView";
		private const string TreeNodeType = "System.Windows.Forms.TreeNode";
		private const string RadTreeNodeType = "Telerik.WinControls.UI.RadTreeNode";

		private readonly SemanticModel model;
		private readonly ILogger logger;
		public INodeProvider Provider { get; set; }

		public TreeViewNodesItemsInitializeRewriter(SemanticModel model, INodeProvider provider, ILogger logger)
		{
			this.model = model;
			this.Provider = provider;
			this.logger = logger;
		}

		public override SyntaxNode VisitArrayType(ArrayTypeSyntax node)
		{
			// A null or empty result means no TreeView use was found, so every array type then
			// falls through to the base visit.
			var treeViewUsageActive = this.Provider.RootNode.ContainsTypeToConvert(TreeViewType);
			var typeToConvertExists = !string.IsNullOrEmpty(treeViewUsageActive);

			var varType = this.model.GetTypeInfo(node.ElementType).Type;
			// The parent check limits the swap to expressions such as new TreeNode[] { ... }, so a
			// declared type like TreeNode[] nodes is left alone.
			if (typeToConvertExists && varType != null && varType.ToDisplayString() == TreeNodeType &&
				node.Parent is ArrayCreationExpressionSyntax)
			{
				logger.Log(node, $"Changed {TreeNodeType} with {RadTreeNodeType}");

				TypeSyntax newLeftTypeSyntax = SyntaxFactory.ParseTypeName(RadTreeNodeType, 0, true);
				ArrayTypeSyntax newNode = node.WithElementType(newLeftTypeSyntax);
				return newNode;
			}

			return base.VisitArrayType(node);
		}

		private static readonly SymbolDisplayFormat fullyQialifiedDisplayFormat = new SymbolDisplayFormat(
			SymbolDisplayGlobalNamespaceStyle.Omitted,
			SymbolDisplayTypeQualificationStyle.NameAndContainingTypesAndNamespaces);
	}
}
