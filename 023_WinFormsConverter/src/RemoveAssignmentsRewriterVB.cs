/*
 * Deletes Visual Basic assignment statements whose property is marked for removal for the
 * receiver's type in the mapping tree, or is one of the properties dropped whatever the type. When
 * the target type asks for usage lookups, the provider finds the container the receiver is added
 * to as an item. If that container has no conversion, the assignment is kept.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.VisualBasic;
using Microsoft.CodeAnalysis.VisualBasic.Syntax;

namespace WinFormsConverter
{
    /// <summary>
    /// Visual Basic counterpart of the property branch of RemoveExpressionsRewriter: deletes
    /// assignments of properties the replacement types do not have, e.g.
    /// Me.Button1.UseVisualStyleBackColor = True.
    /// </summary>
    public class RemoveAssignmentsRewriterVB : VisualBasicSyntaxRewriter, ITypeConsumer
    {
        private readonly SemanticModel model;
        private readonly ILogger logger;

        public INodeProvider Provider { get; set; }

        public RemoveAssignmentsRewriterVB(SemanticModel model, INodeProvider provider, ILogger logger)
        {
            this.model = model;
            this.Provider = provider;
            this.logger = logger;
        }

        public override SyntaxNode VisitAssignmentStatement(AssignmentStatementSyntax node)
        {
            if (node.Left is MemberAccessExpressionSyntax memberAccess && memberAccess.Expression != null)
            {
                var type = this.model.GetTypeInfo(memberAccess.Expression).Type?.ToDisplayString(fullyQialifiedDisplayFormat);
                var propertyName = memberAccess.Name.Identifier.Text;
                // This first check uses the receiver's current type. Names from the always-removed
                // list pass whatever the type.
                if (type != null && (this.Provider.RootNode.ContainsPropertiesToRemoveWithType(propertyName, type) || Utility.IsExplictilyAllowed(propertyName)))
                {
                    // As in C#, an object whose container is not converted keeps its assignments.
                    var typeToConvert = this.Provider.RootNode.ContainsTypeToConvert(type);
                    if (this.Provider.RootNode.ContainsFindUsagesForThisType(typeToConvert))
                    {
                        // The expression text, such as Me.Button1, is passed as is; the provider
                        // strips the Me. prefix itself.
                        var foundId = this.Provider.FindUsages(memberAccess.Expression.ToString()).Result;
                        // An empty result means the receiver is no item of any container, so the
                        // usual checks below decide.
                        if (!string.IsNullOrEmpty(foundId) && string.IsNullOrEmpty(this.Provider.RootNode.ContainsTypeToConvert(foundId)))
                        {
                            return base.VisitAssignmentStatement(node);
                        }
                    }
                    // The property must also be listed for the target type, so a property kept on
                    // the replacement type survives.
                    if ((!string.IsNullOrEmpty(typeToConvert) && this.Provider.RootNode.ContainsPropertiesToRemoveWithType(propertyName, typeToConvert)) || Utility.IsExplictilyAllowed(propertyName))
                    {
                        this.logger.Log(node, $"Removed {propertyName}");
                        // Returning null drops the whole statement from the rewritten tree.
                        return null;
                    }
                }
            }
            return base.VisitAssignmentStatement(node);
        }

        /// <summary>
        /// Gives names such as System.Windows.Forms.Button, with no global:: prefix, which is the
        /// form passed to the mapping lookups.
        /// </summary>
        private static readonly SymbolDisplayFormat fullyQialifiedDisplayFormat = new SymbolDisplayFormat(
            SymbolDisplayGlobalNamespaceStyle.Omitted,
            SymbolDisplayTypeQualificationStyle.NameAndContainingTypesAndNamespaces);
    }
}
