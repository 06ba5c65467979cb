/*
 * Exposes a root Node and asynchronous usage lookups, keyed by component name or Roslyn symbol,
 * each returning a string.
 */
using Microsoft.CodeAnalysis;

using System.Threading.Tasks;

namespace WinFormsConverter {
    public interface INodeProvider {
        Task<string> FindUsages(string component);
        Task<string> FindUsages(ISymbol symbol);
        Node RootNode { get; }
    }
}
