/*
 * Defines a logging contract that ties each message to a Roslyn syntax node.
 */
using Microsoft.CodeAnalysis;

namespace WinFormsConverter {
    public interface ILogger {
        void Log(SyntaxNode node, string logText);
    }
}
