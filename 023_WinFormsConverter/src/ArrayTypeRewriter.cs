using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace WinFormsConverter
{
    /// <summary>
    /// C# counterpart of ArrayTypeRewriterVB: retypes the element type of an array created
    /// inside a statement on a converted control, e.g. the column array of
    /// dataGridView1.Columns.AddRange(new DataGridViewColumn[] { ... }), choosing the target by
    /// the control the statement works on.
    /// </summary>
    public class ArrayTypeRewriter : CSharpSyntaxRewriter, ITypeConsumer
    {
        private readonly SemanticModel model;
        private readonly ILogger logger;

        public INodeProvider Provider { get; set; }

        public ArrayTypeRewriter(SemanticModel model, INodeProvider provider, ILogger logger)
        {
            this.model = model;
            this.Provider = provider;
            this.logger = logger;
        }

        public override SyntaxNode VisitExpressionStatement(ExpressionStatementSyntax node)
        {
            // The statement's first identifier names the control (dataGridView1 in
            // this.dataGridView1.Columns.AddRange); statements on controls with no conversion, or
            // on controls that sit in a container with no conversion, keep their arrays.
            var identifier = Utility.FindChildNode<IdentifierNameSyntax>(node);
            var controlType = identifier == null ? null : this.model.GetTypeInfo(identifier).Type;
            if (controlType == null || string.IsNullOrEmpty(this.Provider.RootNode.ContainsTypeToConvert(controlType.ToDisplayString(fullyQialifiedDisplayFormat))))
            {
                return node;
            }
            var control = Utility.FindChildNodeDeepFirst<MemberAccessExpressionSyntax>(node);
            if (control != null)
            {
                var usage = this.Provider.FindUsages(control.ToString()).Result;
                if (!string.IsNullOrEmpty(usage) && string.IsNullOrEmpty(this.Provider.RootNode.ContainsTypeToConvert(usage)))
                {
                    return node;
                }
            }
            return base.VisitExpressionStatement(node);
        }

        public override SyntaxNode VisitArrayType(ArrayTypeSyntax node)
        {
            var elementType = this.model.GetTypeInfo(node.ElementType).Type;
            var statement = Utility.FindParentNode<ExpressionStatementSyntax>(node);
            if (elementType == null || statement == null || !(node.Parent is ArrayCreationExpressionSyntax))
            {
                return base.VisitArrayType(node);
            }
            var variableType = elementType.ToDisplayString(fullyQialifiedDisplayFormat);
            var newtype = this.Provider.RootNode.ContainsTypeToConvert(variableType);
            if (string.IsNullOrEmpty(newtype) || Node.Compare(variableType, "object"))
            {
                return base.VisitArrayType(node);
            }
            // The control the statement works on refines the target, as items of a menu and of a
            // status strip become different items.
            var control = Utility.FindChildNodeDeepFirst<MemberAccessExpressionSyntax>(statement);
            var controlType = control == null ? null : this.model.GetTypeInfo(control).Type;
            if (controlType != null)
            {
                var byParent = this.Provider.RootNode.ContainsTypeToConvertWithParentType(variableType, controlType.ToDisplayString(fullyQialifiedDisplayFormat));
                if (!string.IsNullOrEmpty(byParent))
                {
                    newtype = byParent;
                }
            }
            this.logger.Log(node, $"Changed {variableType}[] with {newtype}[]");
            return node.WithElementType(SyntaxFactory.ParseTypeName(newtype).WithTriviaFrom(node.ElementType));
        }

        private static readonly SymbolDisplayFormat fullyQialifiedDisplayFormat = new SymbolDisplayFormat(
            SymbolDisplayGlobalNamespaceStyle.Omitted,
            SymbolDisplayTypeQualificationStyle.NameAndContainingTypesAndNamespaces);
    }
}
