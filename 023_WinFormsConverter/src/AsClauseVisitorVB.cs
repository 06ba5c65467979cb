/*
 * Changes the declared type of Visual Basic variables whose type is listed for conversion,
 * covering both "As Type" and "As New Type" clauses. The semantic model resolves each clause's
 * type to a name qualified with namespaces and containing types, without the global prefix, and
 * Provider.RootNode looks that name up. If the target type asks for usage checks, each name in the
 * declarator goes through Provider.FindUsages, and a usage type that is not convertible itself
 * leaves the clause unchanged. A retyped clause is returned without visiting its children; all
 * other clauses go through the base rewriter.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.VisualBasic;
using Microsoft.CodeAnalysis.VisualBasic.Syntax;
using System;

namespace WinFormsConverter
{
    /// <summary>
    /// This is the special traverser which replaces all SimpleAsClauseSyntax nodes with its new type
    /// </summary>
    public class AsClauseVisitorVB : VisualBasicSyntaxRewriter, ITypeConsumer
    {
        readonly SemanticModel model;
        readonly ILogger logger;

        public INodeProvider Provider { get; set; }
        public AsClauseVisitorVB(SemanticModel model, INodeProvider provider, ILogger logger)
        {
            this.model = model;
            this.Provider = provider;
            this.logger = logger;
        }
        public override SyntaxNode VisitSimpleAsClause(SimpleAsClauseSyntax node)
        {
            // Clauses inside a parameter list are skipped, so method parameters keep their types.
            var parent = Utility.FindParentNode<ParameterListSyntax>(node);
            if (parent != null) return base.VisitSimpleAsClause(node);
            if (node is SimpleAsClauseSyntax simpleAsClause)
            {
                var typeInfo = model.GetTypeInfo(simpleAsClause.Type);
                // With this format a Windows Forms button shows as "System.Windows.Forms.Button",
                // which is the key form Provider.RootNode is queried with.
                var variableType = typeInfo.Type.ToDisplayString(fullyQialifiedDisplayFormat);
                var newtype = Provider.RootNode.ContainsTypeToConvert(variableType);

                var needProcessing = !string.IsNullOrEmpty(newtype);
                // A declaration whose type Node.Compare matches to "object" is left alone, even
                // when a conversion is listed for it.
                if (needProcessing && !Node.Compare(variableType, "object"))
                {
                    if (node.Parent is VariableDeclaratorSyntax vds)
                    {
                        // Usage checks run only for variable declarators whose target type asks
                        // for them; other clauses take the looked-up type directly.
                        if (Provider.RootNode.ContainsFindUsagesForThisType(newtype))
                        {
                            foreach (var n in vds.Names)
                            {
                                // .Result blocks on the lookup, and Trim removes '?' characters
                                // from both ends of the usage type before it is checked.
                                var fu = Provider.FindUsages(n.ToString()).Result.Trim('?');
                                if (!string.IsNullOrEmpty(fu))
                                {
                                    if (string.IsNullOrEmpty(Provider.RootNode.ContainsTypeToConvert(fu)))
                                    {
                                        return base.VisitSimpleAsClause(node);
                                    }
                                }
                                else if (Node.Compare(variableType, "object"))
                                {
                                    return base.VisitSimpleAsClause(node);
                                }

                                // With several names in one declarator, each name overwrites
                                // newtype, so the last name decides the target; an empty
                                // parent-typed lookup for any name leaves the clause unchanged.
                                newtype = Provider.RootNode.ContainsTypeToConvertWithParentType(variableType, fu);
                                if (string.IsNullOrEmpty(newtype))
                                {
                                    return base.VisitSimpleAsClause(node);
                                }
                            }
                        }
                    }
                    if (variableType != newtype) logger.Log(node, $"Changed {variableType} with {newtype}");
                    var newTypeName = SyntaxFactory.ParseTypeName(newtype, 0, true)
                               .WithTrailingTrivia(node.GetTrailingTrivia());
                    return node.WithType(newTypeName);
                }
            }
            return base.VisitSimpleAsClause(node);
        }

        public override SyntaxNode VisitAsNewClause(AsNewClauseSyntax node)
        {
            if (node is AsNewClauseSyntax asNewClause)
            {
                // The type is taken from the New expression itself, so "Dim b As New Button()" is
                // judged by the created type.
                var typeInfo = model.GetTypeInfo(node.NewExpression);
                var variableType = typeInfo.Type.ToDisplayString(fullyQialifiedDisplayFormat);
                var newtype = Provider.RootNode.ContainsTypeToConvert(variableType);
                var needProcessing = !string.IsNullOrEmpty(newtype);
                if (needProcessing)
                {
                    // Unlike VisitSimpleAsClause, there is no object exclusion, no '?' trimming
                    // and no parent-typed lookup: once all usage checks pass, the target from the
                    // first lookup is used.
                    if (Provider.RootNode.ContainsFindUsagesForThisType(newtype))
                    {
                        if (node.Parent is VariableDeclaratorSyntax vds)
                        {
                            if (Provider.RootNode.ContainsFindUsagesForThisType(newtype))
                            {
                                foreach (var n in vds.Names)
                                {
                                    var fu = Provider.FindUsages(n.ToString()).Result;
                                    if (!string.IsNullOrEmpty(fu))
                                    {
                                        if (string.IsNullOrEmpty(Provider.RootNode.ContainsTypeToConvert(fu)))
                                        {
                                            return base.VisitAsNewClause(node);
                                        }
                                    }
                                    else if (Node.Compare(variableType, "object"))
                                    {
                                        return base.VisitAsNewClause(node);
                                    }
                                }
                            }
                        }
                    }
                    if (variableType != newtype) logger.Log(node, $"Changed {variableType} with {newtype}");
                    // The clause's leading and trailing trivia go onto the type name; for an
                    // object creation, the original type's trivia then replaces them.
                    var newTypeName = SyntaxFactory.ParseTypeName(newtype, 0, true).WithTrailingTrivia(node.GetTrailingTrivia()).WithLeadingTrivia(node.GetLeadingTrivia());
                    // The replacement creation keeps the arguments and initializer of an object
                    // creation, and only the New expression of the clause is swapped.
                    var newTypeNode = SyntaxFactory.AsNewClause(node.NewExpression is ObjectCreationExpressionSyntax oce
                        ? oce.WithType(newTypeName.WithTriviaFrom(oce.Type))
                        : SyntaxFactory.ObjectCreationExpression(newTypeName));
                    // Any New expression that is not an object creation, such as an array
                    // creation, is replaced by a bare New of the target type with no arguments,
                    // while the clause keeps its As keyword and trivia.
                    return node.WithNewExpression(newTypeNode.NewExpression);
                }
            }
            return base.VisitAsNewClause(node);
        }
        static readonly SymbolDisplayFormat fullyQialifiedDisplayFormat =
               new SymbolDisplayFormat(SymbolDisplayGlobalNamespaceStyle.Omitted,
                   SymbolDisplayTypeQualificationStyle.NameAndContainingTypesAndNamespaces);
    }
}
