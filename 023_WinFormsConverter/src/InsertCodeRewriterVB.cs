/*
 * Follows the same flow as InsertCodeRewriter, for Visual Basic. The statements of a method block
 * are copied one by one. After an assignment that creates a converted type with an InsertCodeVB
 * entry, that code is parsed line by line into executable statements placed right after the
 * assignment.
 */
using System;
using System.Collections.Generic;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.VisualBasic;
using Microsoft.CodeAnalysis.VisualBasic.Syntax;

namespace WinFormsConverter
{
    /// <summary>
    /// Visual Basic counterpart: inserts InsertCodeVB after the statement that creates the
    /// control, with {0} standing for the control's name.
    /// </summary>
    public class InsertCodeRewriterVB : VisualBasicSyntaxRewriter, ITypeConsumer
    {
        private readonly SemanticModel model;
        private readonly ILogger logger;

        public INodeProvider Provider { get; set; }

        public InsertCodeRewriterVB(SemanticModel model, INodeProvider provider, ILogger logger)
        {
            this.model = model;
            this.Provider = provider;
            this.logger = logger;
        }

        /// <summary>
        /// Only statements directly in a Sub or Function body are checked, such as those in
        /// InitializeComponent; statements in nested If or loop blocks, and constructor bodies, are
        /// not.
        /// </summary>
        public override SyntaxNode VisitMethodBlock(MethodBlockSyntax node)
        {
            var statements = new List<StatementSyntax>();
            var changed = false;
            foreach (var statement in node.Statements)
            {
                statements.Add(statement);
                // Matches assignments such as Me.SplitContainer1 = New SplitContainer(); a Dim
                // declaration with New does not match.
                if (statement is AssignmentStatementSyntax assignment && assignment.Right is ObjectCreationExpressionSyntax creation)
                {
                    var type = this.model.GetTypeInfo(creation).Type;
                    var typeName = type?.ToDisplayString(fullyQialifiedDisplayFormat);
                    // Types with no conversion are skipped before the InsertCodeVB lookup is made.
                    if (type == null || string.IsNullOrEmpty(this.Provider.RootNode.ContainsTypeToConvert(typeName)))
                    {
                        continue;
                    }
                    var code = this.Provider.RootNode.ContainsInsertCodeVB(typeName);
                    if (string.IsNullOrWhiteSpace(code))
                    {
                        continue;
                    }
                    var name = assignment.Left.ToString().ClearComponentName();
                    // Once empty entries are removed, \r\n splits into a single break; each line
                    // must be a complete Visual Basic statement on its own.
                    foreach (var line in code.Replace("{0}", name).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        if (string.IsNullOrWhiteSpace(line))
                        {
                            continue;
                        }
                        // ParseExecutableStatement parses statements that run inside a method
                        // body; trivia from the creation statement gives each one its indentation
                        // and line break.
                        statements.Add(SyntaxFactory.ParseExecutableStatement(line.Trim())
                            .WithLeadingTrivia(statement.GetLeadingTrivia())
                            .WithTrailingTrivia(statement.GetTrailingTrivia()));
                    }
                    this.logger.Log(statement, $"Inserted code for {name}");
                    changed = true;
                }
            }
            // When nothing was inserted, the base rewriter visits the method block's children.
            return changed ? node.WithStatements(SyntaxFactory.List(statements)) : base.VisitMethodBlock(node);
        }

        private static readonly SymbolDisplayFormat fullyQialifiedDisplayFormat = new SymbolDisplayFormat(
            SymbolDisplayGlobalNamespaceStyle.Omitted,
            SymbolDisplayTypeQualificationStyle.NameAndContainingTypesAndNamespaces);
    }
}
