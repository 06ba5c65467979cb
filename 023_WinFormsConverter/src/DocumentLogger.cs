using System;
using System.Text;
using Microsoft.CodeAnalysis;

namespace WinFormsConverter
{
    /// <summary>
    /// Gathers the messages of one document's conversion, each with the line it concerns, for the
    /// DocumentConverted event.
    /// </summary>
    public class DocumentLogger : ILogger
    {
        private readonly StringBuilder log = new StringBuilder();

        public void Log(SyntaxNode node, string logText)
        {
            var line = node?.SyntaxTree != null ? node.GetLocation().GetLineSpan().StartLinePosition.Line + 1 : 0;
            this.log.AppendLine(line > 0 ? $"  line {line}: {logText}" : $"  {logText}");
        }

        public override string ToString()
        {
            return this.log.ToString();
        }
    }
}
