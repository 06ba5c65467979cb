/*
 * Injects AddHandler wiring into Visual Basic classes from an event map held by the provider, so
 * that mapped handlers are hooked up in the class constructor. VisitClassBlock selects the map
 * entries whose first item equals the class name. If the class has a constructor, the generated
 * AddHandler statements go right after the first expression statement found inside it. If it has
 * none, a new Sub New is added that calls InitializeComponent() and then adds the handlers. The
 * changed class is then passed to the base rewriter, so its members are still visited.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.VisualBasic;
using Microsoft.CodeAnalysis.VisualBasic.Syntax;
using System.Collections.Generic;
using System.Linq;

namespace WinFormsConverter
{
    /// <summary>
    /// This is the special traverser which adds handler to constructor
    /// </summary>
    public class AddHandlerToConstructorRewriterVB : VisualBasicSyntaxRewriter, ITypeConsumer
    {
        readonly SemanticModel model;
        readonly ILogger logger;

        /// <summary>
        /// The provider must also be a WinFormsConvertor at runtime, because VisitClassBlock casts
        /// it to reach EventsMap; any other type makes that cast throw InvalidCastException.
        /// </summary>
        public INodeProvider Provider { get; set; }
        public AddHandlerToConstructorRewriterVB(SemanticModel model, INodeProvider provider, ILogger logger)
        {
            this.model = model;
            this.Provider = provider;
            this.logger = logger;
        }

        public override SyntaxNode VisitClassBlock(ClassBlockSyntax node)
        {
            var visitedNode = Utility.FindChildNode<ConstructorBlockSyntax>(node);
            var clasName = node.ClassStatement.Identifier.ToString();
            // Entries are matched on the class identifier text alone, so two classes with the same
            // name in different namespaces get the same handlers; the query is lazy and is
            // evaluated again each time it is enumerated below.
            var events = ((WinFormsConvertor)Provider).EventsMap.Where(e => e.Item1 == clasName);
            // A class with no mapped events goes to the base rewriter unchanged.
            if(!events.Any()) return base.VisitClassBlock(node);
            if (visitedNode != null)
            {
                // If the constructor holds no expression statement, nothing is inserted and the
                // class is visited as it is.
                var ctor = Utility.FindChildNode<ExpressionStatementSyntax>(visitedNode);
                if (ctor != null)
                {
                    var newNodes = new List<SyntaxNode>();
                    foreach (var evt in events)
                    {
                        // An entry ("Form1", "Button1.Click", "Button1_Click") yields "AddHandler
                        // Button1.Click, AddressOf Button1_Click".
                        var source = $@"AddHandler {evt.Item2}, AddressOf {evt.Item3}";
                        var newNode = SyntaxFactory.ParseExecutableStatement(source, 0, true);
                        newNode = newNode.WithTrailingTrivia(SyntaxFactory.LineFeed).WithLeadingTrivia(SyntaxFactory.LineFeed);
                        newNodes.Add(newNode);
                    }
                    // All are inserted at once: after an insertion the anchor is no longer in the new tree.
                    node = node.InsertNodesAfter(ctor, newNodes);
                }
            }
            else
            {
                // A new Sub New is built whose first statement is InitializeComponent(), followed
                // by one AddHandler per mapped event.
                var sub = SyntaxFactory.SubNewStatement().WithTrailingTrivia(SyntaxFactory.LineFeed).WithLeadingTrivia(SyntaxFactory.LineFeed);
                var ctor = SyntaxFactory.ConstructorBlock(sub).WithTrailingTrivia(SyntaxFactory.LineFeed).WithLeadingTrivia(SyntaxFactory.LineFeed);
                var initMeStatement = SyntaxFactory.ParseExecutableStatement("InitializeComponent()", 0, true).WithTrailingTrivia(SyntaxFactory.LineFeed).WithLeadingTrivia(SyntaxFactory.LineFeed);
                SyntaxList<StatementSyntax> statements = new SyntaxList<StatementSyntax>().AddRange(new List<StatementSyntax>() { initMeStatement });

                foreach (var evt in events)
                {
                    var source = $@"AddHandler {evt.Item2}, AddressOf {evt.Item3}";
                    var newNode = SyntaxFactory.ParseExecutableStatement(source, 0, true);
                    newNode = newNode.WithTrailingTrivia(SyntaxFactory.LineFeed).WithLeadingTrivia(SyntaxFactory.LineFeed);
                    statements = statements.Add(newNode);
                }
                ctor = ctor.WithStatements(statements).WithTrailingTrivia(SyntaxFactory.LineFeed).WithLeadingTrivia(SyntaxFactory.LineFeed);
                node = node.AddMembers(ctor);
               
            }
            // The rewritten class is visited rather than the original, so the base traversal also
            // walks the statements inserted above.
            return base.VisitClassBlock(node);
        }
        static readonly SymbolDisplayFormat fullyQialifiedDisplayFormat =
                new SymbolDisplayFormat(
                    SymbolDisplayGlobalNamespaceStyle.Omitted,
                    SymbolDisplayTypeQualificationStyle.NameAndContainingTypesAndNamespaces);
    }
}
