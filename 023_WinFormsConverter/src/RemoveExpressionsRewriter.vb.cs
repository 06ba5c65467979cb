/*
 * Retypes Visual Basic syntax during conversion. For object creations, parameters, return types
 * and handled event names, it resolves the fully qualified type through the semantic model. It
 * then asks Provider.RootNode for a mapped replacement and rewrites the node when one is found.
 * Provider.FindUsages supplies a context name, such as the container, variable or event a symbol
 * belongs to, which selects parent-specific mappings. Call statements whose method and receiver
 * type are listed for removal are dropped. Every lookup uses the shared display format, so the
 * model must describe the tree being rewritten.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.VisualBasic;
using Microsoft.CodeAnalysis.VisualBasic.Syntax;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WinFormsConverter
{
    /// <summary>
    /// Provider is public and settable, while the semantic model and logger are fixed at
    /// construction.
    /// </summary>
    public class RemoveExpressionsRewriterVB : VisualBasicSyntaxRewriter, ITypeConsumer
    {
        public INodeProvider Provider { get; set; }
        private readonly SemanticModel model;
        private readonly ILogger logger;
        /// <summary>
        /// Omits the global:: prefix and qualifies names with namespaces and containing types, e.g.
        /// System.Windows.Forms.Button, which is the key form passed to every RootNode lookup.
        /// </summary>
        private static readonly SymbolDisplayFormat fullyQialifiedDisplayFormat = new SymbolDisplayFormat(SymbolDisplayGlobalNamespaceStyle.Omitted,
                SymbolDisplayTypeQualificationStyle.NameAndContainingTypesAndNamespaces);
        public RemoveExpressionsRewriterVB(SemanticModel model, INodeProvider provider, ILogger logger)
        {
            this.model = model;
            this.Provider = provider;
            this.logger = logger;
        }

        /// <summary>
        /// Renames the event in a Handles item of the form Container.Event when the container's
        /// property type has a mapping; other container kinds and unresolved symbols pass through
        /// unchanged.
        /// </summary>
        public override SyntaxNode VisitHandlesClauseItem(HandlesClauseItemSyntax node)
        {
            IdentifierNameSyntax evtMember = node.EventMember;
            string name = evtMember.Identifier.Text;
            if (node.EventContainer is WithEventsEventContainerSyntax withEventsEvt)
            {
                // An empty usage result means no parent context is known, so the parent type is
                // first derived from the container type and then used to find the mapped event
                // name.
                string parentName = this.Provider.FindUsages(withEventsEvt.ToString()).Result;

                if (string.IsNullOrEmpty(parentName))
                {
                    var withEvtCntrMbrSymbol = model.GetSymbolInfo(withEventsEvt).Symbol as IPropertySymbol;
                    // The container must resolve to a property symbol, otherwise the item is left
                    // as it is.
                    if (withEvtCntrMbrSymbol is null)
                    {
                        return base.VisitHandlesClauseItem(node);
                    }
                    ITypeSymbol typeSymbol = ((IPropertySymbol)model.GetSymbolInfo(withEventsEvt).Symbol).Type;
                    string type = typeSymbol.ToDisplayString(fullyQialifiedDisplayFormat);
                    string parentType = this.Provider.RootNode.ContainsTypeToConvertWithParentType(type, parentName);
                    string to = this.Provider.RootNode.ContainsMappedAccessorsWithParent(name, parentType);
                    // Both checks are needed: a mapped event name alone is not enough, the
                    // container type itself must also be a convertible type.
                    if (!string.IsNullOrEmpty(to) && !(string.IsNullOrEmpty(this.Provider.RootNode.ContainsTypeToConvert(type))))
                    {
                        // Keeps the original identifier's trivia so spacing around the Handles
                        // item survives.
                        IdentifierNameSyntax eventMember = SyntaxFactory.IdentifierName(to).WithTriviaFrom(evtMember);
                        return node.WithEventMember(eventMember);
                    }
                }
                else
                {
                    var withEvtCntrMbrSymbol = model.GetSymbolInfo(withEventsEvt).Symbol as IPropertySymbol;
                    if (withEvtCntrMbrSymbol is null)
                    {
                        return base.VisitHandlesClauseItem(node);
                    }
                    ITypeSymbol typeSymbol = withEvtCntrMbrSymbol.Type;
                    string type = typeSymbol.ToDisplayString(fullyQialifiedDisplayFormat);
                    // With a known parent, the lookup is keyed on event name, container type and
                    // parent name together.
                    string to = this.Provider.RootNode.ContainsMappedAccessorsWithParentAndParentParent(name, type, parentName);
                    if (!string.IsNullOrEmpty(to) && !(string.IsNullOrEmpty(this.Provider.RootNode.ContainsTypeToConvert(type))))
                    {
                        IdentifierNameSyntax eventMember = SyntaxFactory.IdentifierName(to).WithTriviaFrom(evtMember);
                        return node.WithEventMember(eventMember);
                    }
                }
            }
            return base.VisitHandlesClauseItem(node);
        }

        /// <summary>
        /// Replaces the type in a New expression with its mapped type, unless the usage context
        /// rules the mapping out.
        /// </summary>
        public override SyntaxNode VisitObjectCreationExpression(ObjectCreationExpressionSyntax node)
        {
            // The created type's full name is the lookup key, e.g. New Label() for the Windows
            // Forms Label gives System.Windows.Forms.Label.
            string fullname = model.GetTypeInfo(node).Type.ToDisplayString(fullyQialifiedDisplayFormat);
            string to = this.Provider.RootNode.ContainsTypeToConvert(fullname);
            bool replaced = !string.IsNullOrEmpty(to) && !(Node.Compare(fullname, "object"));
            if (replaced)
            {
                var lead = node.Type.GetLeadingTrivia();
                var trail = node.Type.GetTrailingTrivia();

                // When the type carries no trailing trivia, a CRLF is used instead, so the rebuilt
                // node ends with a line break.
                if (!trail.Any())
                {
                    trail = new SyntaxTriviaList().Add(SyntaxFactory.CarriageReturnLineFeed);
                }
                // For assignments to a member access such as x.Foo = New T(), the member name Foo
                // is used to find the usage parent, and a parent-specific type may be chosen.
                if (node.Parent is AssignmentStatementSyntax assignStmt && assignStmt.Left is MemberAccessExpressionSyntax)
                {
                    if (this.Provider.RootNode.ContainsFindUsagesForThisType(to))
                    {
                        string parentName = ((MemberAccessExpressionSyntax)assignStmt.Left).Name.ToString();
                        // Question marks are trimmed from the usage result before it serves as a
                        // parent name.
                        string parent = this.Provider.FindUsages(parentName).Result.Trim('?');
                        string parentType = this.Provider.RootNode.ContainsTypeToConvertWithParentType(fullname, parent);
                        // A known parent with no parent-specific mapping, and differing from the
                        // created type, leaves the expression unchanged.
                        if (!string.IsNullOrEmpty(parent) && string.IsNullOrEmpty(parentType) && fullname != parent)
                        {
                            return base.VisitObjectCreationExpression(node);
                        }
                        if (!string.IsNullOrEmpty(parentType))
                        {
                            TypeSyntax typeSyntax1 = SyntaxFactory.ParseTypeName(parentType);
                            // Types flagged for parameter removal get an empty argument list, so
                            // New T(a, b) becomes New Mapped().
                            if (this.Provider.RootNode.ContainsRemoveParameters(fullname))
                            {
                                ArgumentListSyntax argNone = SyntaxFactory.ArgumentList();
                                return node.WithType(typeSyntax1).WithArgumentList(argNone).WithLeadingTrivia(lead).WithTrailingTrivia(trail);
                            }
                            else return node.WithType(typeSyntax1).WithLeadingTrivia(lead).WithTrailingTrivia(trail);
                        }
                    }
                }
                // For declarations like Dim x As New T(), any declared name whose usage parent is
                // not itself a convertible type blocks the conversion for the whole declarator.
                if (node.Parent is AsNewClauseSyntax asNewClause &&
                   asNewClause.Parent is VariableDeclaratorSyntax varDecl)
                {
                    foreach (var mdfdIdentifier in varDecl.Names)
                    {
                        string parent = this.Provider.FindUsages(mdfdIdentifier.ToString()).Result;
                        if (!string.IsNullOrEmpty(parent))
                        {
                            if (string.IsNullOrEmpty(this.Provider.RootNode.ContainsTypeToConvert(parent)))
                            {
                                return base.VisitObjectCreationExpression(node);
                            }
                        }
                    }
                }
                // Fallback path: the general mapping from ContainsTypeToConvert is applied.
                TypeSyntax typeSyntax2 = SyntaxFactory.ParseTypeName(to);
                if (!trail.Any())
                {
                    trail = new SyntaxTriviaList().Add(SyntaxFactory.CarriageReturnLineFeed);
                }
                if (this.Provider.RootNode.ContainsRemoveParameters(fullname))
                {
                    ArgumentListSyntax argNone = SyntaxFactory.ArgumentList();
                    return node.WithType(typeSyntax2).WithArgumentList(argNone).WithLeadingTrivia(lead).WithTrailingTrivia(trail);
                }
                else return node.WithType(typeSyntax2).WithLeadingTrivia(lead).WithTrailingTrivia(trail);
            }
            else return base.VisitObjectCreationExpression(node);
        }

        /// <summary>
        /// Retypes parameters using the event context of the containing method; parameters named
        /// sender and Object-typed ones keep their type.
        /// </summary>
        public override SyntaxNode VisitParameterList(ParameterListSyntax node)
        {
            if (!node.Parameters.Any())
            {
                return base.VisitParameterList(node);
            }
            var parameterListArray = new List<ParameterSyntax>();
            // The parameter list's parent is the method statement, whose declared symbol is looked
            // up for usages.
            var methodelcr = model.GetDeclaredSymbol(node.Parent);
            string methodPrmCntnrUsage = this.Provider.FindUsages(methodelcr).Result;

            // Without a recorded usage, the first Handles item's event name serves as the context,
            // e.g. Sub Button1_Click(...) Handles Button1.Click gives Click.
            if (string.IsNullOrEmpty(methodPrmCntnrUsage))
            {
                if (node.Parent is MethodStatementSyntax mthdStmtNode)
                {
                    HandlesClauseSyntax hdlClsNode = mthdStmtNode.HandlesClause;
                    if (hdlClsNode != null)
                    {
                        HandlesClauseItemSyntax firstHandlesClauseItemSyntaxEle = hdlClsNode.Events.FirstOrDefault();
                        methodPrmCntnrUsage = firstHandlesClauseItemSyntaxEle.EventMember.ToString();
                    }
                }
            }

            for (int a = 0; a < node.Parameters.Count; a++)
            {
                var prm = node.Parameters[a];
                // A parameter declared without an As clause has no type to retype.
                if (prm.AsClause == null)
                {
                    parameterListArray.Add(prm);
                    continue;
                }
                string fullname = model.GetTypeInfo(prm.AsClause.Type).Type.ToDisplayString(fullyQialifiedDisplayFormat);
                string to = this.Provider.RootNode.ContainsTypeToConvertInEvent(fullname, methodPrmCntnrUsage);


                // A parameter named sender, in any letter case, is skipped.
                bool replaced = !string.IsNullOrEmpty(to) && NotSender(prm.Identifier?.ToString()) && !(Node.Compare(fullname, "object"));
                if (replaced)
                {
                    // Keeps the old type's trailing trivia so the spacing before the next comma or
                    // parenthesis stays.
                    TypeSyntax typeSyntax = SyntaxFactory.ParseTypeName(to).WithTrailingTrivia(prm.AsClause.Type.GetTrailingTrivia());
                    parameterListArray.Add(prm.WithAsClause(prm.AsClause.WithType(typeSyntax)));
                    // This reads the type from the original parameter node, which the rewrite
                    // above leaves unmodified, so the log compares the old type name with the
                    // target.
                    var afterFullname = model.GetTypeInfo(prm.AsClause.Type).Type.ToDisplayString(fullyQialifiedDisplayFormat);
                    if (afterFullname != to)
                    {
                        logger.Log(node, $"Changed {afterFullname} with {to}");
                    }
                }
                else
                {
                    parameterListArray.Add(prm);
                }
            }
            // Rebuilding the list from nodes creates default comma separators between the
            // parameters.
            return node.WithParameters(SyntaxFactory.SeparatedList(parameterListArray));
        }
        /// <summary>
        /// Lowercases before comparing, so Sender and SENDER also count.
        /// </summary>
        private bool NotSender(string paramName)
        {
            return paramName.ToLower() != "sender";
        }
        /// <summary>
        /// Retypes a method's As clause return type; base visiting runs first so parameters are
        /// also rewritten, then the new As clause is set on that result.
        /// </summary>
        public override SyntaxNode VisitMethodStatement(MethodStatementSyntax node)
        {
            var asClause = node.AsClause;
            if (asClause != null)
            {
                TypeInfo typeInfo = model.GetTypeInfo(asClause.Type);
                string fullname = typeInfo.Type.ToDisplayString(fullyQialifiedDisplayFormat);
                string to = this.Provider.RootNode.ContainsTypeToConvert(fullname);
                bool replaced = !string.IsNullOrEmpty(to) && !(Node.Compare(fullname, "object"));
                if (replaced)
                {
                    if (fullname != to) logger.Log(node, $"Changed {fullname} with {to}");
                    // Trailing trivia comes from the whole As clause, not just its type.
                    TypeSyntax typeSyntax = SyntaxFactory.ParseTypeName(to).WithTrailingTrivia(node.AsClause.GetTrailingTrivia());
                    asClause = asClause.WithType(typeSyntax);
                    return ((MethodStatementSyntax)base.VisitMethodStatement(node)).WithAsClause(asClause);
                }
                else
                {
                    return base.VisitMethodStatement(node);
                }
            }
            else return base.VisitMethodStatement(node);
        }
        /// <summary>
        /// Drops call statements such as obj.Method() when RootNode lists that method name for the
        /// receiver's type.
        /// </summary>
        public override SyntaxNode VisitExpressionStatement(ExpressionStatementSyntax node)
        {
            if (node.Expression is InvocationExpressionSyntax)
            {
                // The identifier found here is the one whose type is resolved and used as the
                // receiver type in the removal lookup.
                MemberAccessExpressionSyntax memberAccessNode = node.FindChildNode<MemberAccessExpressionSyntax>();
                IdentifierNameSyntax identifierNode = node.FindChildNode<IdentifierNameSyntax>();
                if (memberAccessNode != null && identifierNode != null && memberAccessNode.Name != null)
                {
                    // ToFullString includes the name's trivia, so any surrounding whitespace is
                    // part of the lookup key.
                    string methodName = memberAccessNode.Name.ToFullString();
                    var typeInfo = model.GetTypeInfo(identifierNode);
                    if (typeInfo.Type != null)
                    {
                        string type = typeInfo.Type.ToDisplayString(fullyQialifiedDisplayFormat);

                        bool hasToRemove = this.Provider.RootNode.ContainsPropertiesToRemoveWithType(methodName, type);

                        if (hasToRemove)
                        {
                            logger.Log(node, $"Removed {methodName}");
                            // Returning null from a rewriter removes the statement from its
                            // containing list.
                            return null;
                        }
                    }
                }
            }

            return base.VisitExpressionStatement(node);
        }
    }
}
