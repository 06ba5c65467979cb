/*
 * Strips the Handles clause from a method statement when the handled event is listed for removal
 * on the type of its container. The event name and the container property type are looked up
 * together through Provider.RootNode. Only handles items whose container resolves to a property
 * symbol are considered.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.VisualBasic;
using Microsoft.CodeAnalysis.VisualBasic.Syntax;

using System;

namespace WinFormsConverter
{
    public class RemoveHandlesClauseVB : VisualBasicSyntaxRewriter, ITypeConsumer
    {
        public INodeProvider Provider { get; set; }
        private readonly SemanticModel model;
        private readonly ILogger logger;
        private static readonly SymbolDisplayFormat fullyQialifiedDisplayFormat = new SymbolDisplayFormat(SymbolDisplayGlobalNamespaceStyle.Omitted,
                SymbolDisplayTypeQualificationStyle.NameAndContainingTypesAndNamespaces);
        public RemoveHandlesClauseVB(SemanticModel model, INodeProvider provider, ILogger logger)
        {
            this.model = model;
            Provider = provider;
            this.logger = logger;
        }
        public override SyntaxNode VisitMethodStatement(MethodStatementSyntax node)
        {
            // Only the handles item returned by FindChildNode is checked.
            var handlesClauseItemNode = node.FindChildNode<HandlesClauseItemSyntax>();
            if (handlesClauseItemNode != null)
            {
                IdentifierNameSyntax evtMember = handlesClauseItemNode.EventMember;
                string name = evtMember.Identifier.Text;
                if (handlesClauseItemNode.EventContainer is WithEventsEventContainerSyntax withEventsEvt)
                {
                    var withEvtCntrMbrSymbol = model.GetSymbolInfo(withEventsEvt).Symbol as IPropertySymbol;
                    if (withEvtCntrMbrSymbol is null)
                    {
                        return base.VisitMethodStatement(node);
                    }
                    ITypeSymbol typeSymbol = withEvtCntrMbrSymbol.Type;
                    string type = typeSymbol.ToDisplayString(fullyQialifiedDisplayFormat);
                    bool hasToRemovePrmInvCntr = this.Provider.RootNode.ContainsPropertiesToRemoveWithType(name, type);

                    if (hasToRemovePrmInvCntr)
                    {
                        // Builds a fresh Sub statement carrying only the keyword, name, parameter
                        // list, modifiers and trailing trivia, so the Handles clause is dropped
                        // along with attributes, leading trivia and any As clause.
                        return SyntaxFactory.MethodStatement(SyntaxKind.SubStatement, node.SubOrFunctionKeyword, node.Identifier)
                            .WithParameterList(node.ParameterList).WithSubOrFunctionKeyword(node.SubOrFunctionKeyword)
                            .WithModifiers(node.Modifiers).WithTrailingTrivia(node.GetTrailingTrivia());
                    }
                }
            }
            
            // Methods without a matching handles item are visited normally and keep their clause.
            return base.VisitMethodStatement(node);
        }
    }
}
