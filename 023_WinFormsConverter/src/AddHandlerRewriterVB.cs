/*
 * Rewrites Visual Basic method statements whose Handles clause names an event on a WithEvents
 * field when the rule tree maps that event to a dotted path. The semantic model resolves the
 * field's type, and the provider's root node supplies the new event name for that type. The
 * binding is stored in the converter's shared EventsMap so other code can wire the handler instead
 * of the Handles clause. The constructor clears EventsMap, so each rewriter starts with an empty
 * map and must be created before its visit.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.VisualBasic;
using Microsoft.CodeAnalysis.VisualBasic.Syntax;
using System;

namespace WinFormsConverter
{
    public class AddHandlerRewriterVB : VisualBasicSyntaxRewriter, ITypeConsumer
    {
        private readonly SemanticModel model;
        private readonly ILogger logger;

        public INodeProvider Provider { get; set; }

        /// <summary>
        /// Omits global::, keeps namespaces and containing types, and drops generic arguments, so a
        /// Button field's type prints as System.Windows.Forms.Button, the form that rule names are
        /// compared against.
        /// </summary>
        private static readonly SymbolDisplayFormat fullyQialifiedDisplayFormat = new SymbolDisplayFormat(
             SymbolDisplayGlobalNamespaceStyle.Omitted,
            SymbolDisplayTypeQualificationStyle.NameAndContainingTypesAndNamespaces,
            SymbolDisplayGenericsOptions.None,
            SymbolDisplayMemberOptions.None,
            SymbolDisplayDelegateStyle.NameOnly,
            SymbolDisplayExtensionMethodStyle.Default,
            SymbolDisplayParameterOptions.None,
            SymbolDisplayPropertyStyle.NameOnly,
            SymbolDisplayLocalOptions.None,
            SymbolDisplayKindOptions.None,
            SymbolDisplayMiscellaneousOptions.None);
        public AddHandlerRewriterVB(SemanticModel model, INodeProvider provider, ILogger logger)
        {
            this.model = model;
            Provider = provider;
            this.logger = logger;
            ((WinFormsConvertor)Provider).EventsMap.Clear();
        }

        /// <summary>
        /// For a method with a Handles clause on a WithEvents field, the new event name is looked
        /// up by the field's full type name. A dotted result means the event moved to a nested
        /// member. In that case the binding is recorded in EventsMap as (class, field.newEvent,
        /// method), and that Handles item (the whole clause if it is the only one) is dropped so the handler can be wired elsewhere.
        /// </summary>
        public override SyntaxNode VisitMethodStatement(MethodStatementSyntax node)
        {
            // Only one Handles item is examined for each method statement.
            var handlesClause = Utility.FindChildNode<HandlesClauseItemSyntax>(node);
            if (handlesClause != null)
            {

                var eventMember = handlesClause.EventMember;
                var currentText = eventMember.Identifier.Text;
                if (handlesClause.EventContainer is WithEventsEventContainerSyntax)
                {
                    var syntax = (WithEventsEventContainerSyntax)handlesClause.EventContainer;
                    // For a WithEvents container the bound symbol is expected to be a property
                    // symbol; anything else leaves the statement unchanged.
                    var symbol = model.GetSymbolInfo(syntax);
                    var parent = symbol.Symbol as IPropertySymbol;

                    if (parent == null)
                    {
                        return base.VisitMethodStatement(node);
                    }
                    var parentType = parent.Type;
                    var fullParentType = parentType.ToDisplayString(fullyQialifiedDisplayFormat);
                    // Empty when no enabled Accessor rule matches; splitting an empty string gives
                    // one element, so the statement is kept.
                    var newMethodEventName = Provider.RootNode.ContainsMappedAccessorsWithParent(currentText, fullParentType);
                    var oldMethodEventName = newMethodEventName;
                    var acc = newMethodEventName.Split('.');
                    // Example: for Handles btn.Click, a rule returning "Inner.Click" gives two
                    // parts, and the stored tuple is (Form1, "btn.Inner.Click", btn_Click).
                    if (acc.Length > 1)
                    {
                        var clsBlock = Utility.FindParentNode<ClassBlockSyntax>(node);
                        ((WinFormsConvertor)Provider).EventsMap.Add(new Tuple<string, string, string>(clsBlock.ClassStatement.Identifier.ToString(),
                            $"{syntax.ToString()}.{oldMethodEventName}", node.Identifier.ToString()));
                        if (node.HandlesClause != null && node.HandlesClause.Events.Count > 1)
                        {
                            // With several items only this one is removed, so the other events
                            // keep their Handles binding.
                            return node.WithHandlesClause(node.HandlesClause.WithEvents(node.HandlesClause.Events.Remove(handlesClause)));
                        }
                        // remove handles clause
                        var n = SyntaxFactory.MethodStatement(SyntaxKind.SubStatement, node.SubOrFunctionKeyword,
                            node.Identifier).WithParameterList(node.ParameterList).WithSubOrFunctionKeyword(node.SubOrFunctionKeyword)
                            .WithModifiers(node.Modifiers)
                            .WithTrailingTrivia(node.GetTrailingTrivia());
                        return n;
                    }
                }
            }
            return base.VisitMethodStatement(node);
        }
    }
}
