/*
 * Rewrites the parameter types of method declarations using the conversion rules in
 * Provider.RootNode. A first pass marks each parameter whose type has a conversion target other
 * than itself; if no parameter is marked, the method is visited normally. Otherwise FindUsages on
 * the method symbol selects an event-specific target for each marked parameter, and a rebuilt
 * parameter list replaces the old one.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using System;
using System.Collections.Generic;

namespace WinFormsConverter
{
    public class ParameterRewriter : CSharpSyntaxRewriter, ITypeConsumer
    {
        private readonly SemanticModel model;
        private readonly ILogger logger;

        private static readonly SymbolDisplayFormat fullyQialifiedDisplayFormat =
            new SymbolDisplayFormat(typeQualificationStyle: SymbolDisplayTypeQualificationStyle.NameAndContainingTypesAndNamespaces);

        public INodeProvider Provider { get; set; }

        public ParameterRewriter(SemanticModel model, INodeProvider provider, ILogger logger)
            :base(false)
        {
            this.model = model;
            this.Provider = provider;
            this.logger = logger;
        }

        public override SyntaxNode VisitMethodDeclaration(MethodDeclarationSyntax node)
        {
            var symbol = model.GetDeclaredSymbol(node);

            var matches = new Dictionary<ParameterSyntax, bool>();
            bool matched = false;

            // ChildNodes yields only the parameter nodes, because the separating commas are
            // tokens.
            foreach (var child in node.ParameterList.ChildNodes())
            {
                var parameter = child as ParameterSyntax;
                var typeName = model.GetTypeInfo(parameter.Type).Type.ToDisplayString(fullyQialifiedDisplayFormat);
                var typeToConvert = Provider.RootNode.ContainsTypeToConvert(typeName);

                // A parameter counts only when a target exists and Node.Compare returns false for
                // the target and the current name. A type that Node.Compare pairs with "object"
                // never counts.
                bool match = !string.IsNullOrEmpty(typeToConvert) && !Node.Compare(typeToConvert, typeName);
                if (Node.Compare(typeName, "object"))
                {
                    match = false;
                }

                matches.Add(parameter, match);
                matched |= match;
            }

            if (!matched)
                return base.VisitMethodDeclaration(node);

            // Null means not fetched yet. The lookup is waited on synchronously and runs once per
            // method, unless it returns null, in which case the next marked parameter asks again.
            string foundId_cached = null;

            var newParameters = new List<ParameterSyntax>();
            foreach (var m in matches)
            {
                if (m.Value)
                {
                    var parameter = m.Key;

                    // change event parameters: do FindUsages("event identifier")
                    if (foundId_cached == null)
                        foundId_cached = Provider.FindUsages(symbol).Result;

                    var matchForParameter = Provider.RootNode.ContainsTypeToConvertInEvent(model.GetTypeInfo(parameter.Type).Type.ToDisplayString(fullyQialifiedDisplayFormat), foundId_cached);
                    // With no event-specific target, a parameter that was marked in the first pass
                    // is still kept as written.
                    if (string.IsNullOrEmpty(matchForParameter))
                    {
                        newParameters.Add(m.Key);
                        continue;
                    }

                    var typeName = model.GetTypeInfo(m.Key.Type).Type.ToDisplayString(fullyQialifiedDisplayFormat);
                    if (typeName != matchForParameter)
                    {
                        logger.Log(node, $"Changed {typeName} with {matchForParameter}");
                    }

                    // Copying the old type's trailing trivia keeps the space before the name, so
                    // object sender becomes T sender rather than Tsender.
                    var parameterType = SyntaxFactory.ParseTypeName(matchForParameter)
                                                     .WithTrailingTrivia(parameter.Type.GetTrailingTrivia());

                    var newParameter = parameter.WithType(parameterType).WithTrailingTrivia(parameter.Type.GetTrailingTrivia());
                    newParameters.Add(newParameter);
                }
                else
                {
                    newParameters.Add(m.Key);
                }
            }

            // After the list is rebuilt, the method is returned without visiting its body, so this
            // rewriter makes no nested changes in a declaration it has retyped.
            var newParameterList = SyntaxFactory.ParameterList(SyntaxFactory.SeparatedList(newParameters))
                                                .WithTrailingTrivia(node.GetTrailingTrivia());

            return node.WithParameterList(newParameterList);
        }
    }
}
