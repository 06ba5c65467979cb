/*
 * Walks each C# block statement by statement, copying every statement into a new list. After an
 * assignment whose right side creates a converted type that has an InsertCode entry, it parses
 * that code line by line into extra statements placed right after the assignment. The block is
 * rebuilt only when something was inserted; otherwise the base rewriter visits it as usual.
 */
using System;
using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace WinFormsConverter
{
    /// <summary>
    /// After a statement that creates a converted control whose mapping has InsertCode, inserts
    /// that code, with {0} standing for the control's name (e.g. the panels a split container
    /// needs).
    /// </summary>
    public class InsertCodeRewriter : CSharpSyntaxRewriter, ITypeConsumer
    {
        private readonly SemanticModel model;
        private readonly ILogger logger;

        public INodeProvider Provider { get; set; }

        public InsertCodeRewriter(SemanticModel model, INodeProvider provider, ILogger logger)
        {
            this.model = model;
            this.Provider = provider;
            this.logger = logger;
        }

        public override SyntaxNode VisitBlock(BlockSyntax node)
        {
            var statements = new List<StatementSyntax>();
            var changed = false;
            // Each statement is added before the checks, so a continue below still keeps it, and
            // inserted lines follow the creation.
            foreach (var statement in node.Statements)
            {
                statements.Add(statement);
                // Only assignments such as this.splitContainer1 = new SplitContainer() match;
                // declarations such as var x = new SplitContainer() do not.
                if (statement is ExpressionStatementSyntax expression &&
                    expression.Expression is AssignmentExpressionSyntax assignment &&
                    assignment.Right is ObjectCreationExpressionSyntax creation)
                {
                    var type = this.model.GetTypeInfo(creation).Type;
                    var typeName = type?.ToDisplayString(fullyQialifiedDisplayFormat);
                    // A created type with no conversion gets no inserted code, even when an
                    // InsertCode entry exists for it.
                    if (type == null || string.IsNullOrEmpty(this.Provider.RootNode.ContainsTypeToConvert(typeName)))
                    {
                        continue;
                    }
                    var code = this.Provider.RootNode.ContainsInsertCode(typeName);
                    if (string.IsNullOrWhiteSpace(code))
                    {
                        continue;
                    }
                    // The left side, passed through ClearComponentName, replaces every {0} in the
                    // inserted code.
                    var name = assignment.Left.ToString().ClearComponentName();
                    // Splitting on both \r and \n with empty entries removed turns \r\n into a
                    // single break. Each remaining line is parsed as one whole statement, so a
                    // statement in InsertCode cannot span lines.
                    foreach (var line in code.Replace("{0}", name).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        if (string.IsNullOrWhiteSpace(line))
                        {
                            continue;
                        }
                        // Copying the creation statement's trivia gives each inserted line the
                        // same indentation and line ending.
                        statements.Add(SyntaxFactory.ParseStatement(line.Trim())
                            .WithLeadingTrivia(statement.GetLeadingTrivia())
                            .WithTrailingTrivia(statement.GetTrailingTrivia()));
                    }
                    this.logger.Log(statement, $"Inserted code for {name}");
                    changed = true;
                }
            }
            // When anything was inserted, the rebuilt block is returned without visiting its
            // statements, so blocks nested inside it are not processed by this call.
            return changed ? node.WithStatements(SyntaxFactory.List(statements)) : base.VisitBlock(node);
        }

        private static readonly SymbolDisplayFormat fullyQialifiedDisplayFormat = new SymbolDisplayFormat(
            SymbolDisplayGlobalNamespaceStyle.Omitted,
            SymbolDisplayTypeQualificationStyle.NameAndContainingTypesAndNamespaces);
    }
}
