/*
 * Names the namespace for generated code, using the assembly name for the global namespace, e.g. a
 * namespace-less class in MyLib gets MyLib.
 */
using Microsoft.CodeAnalysis;

namespace Eldeza.Interceptors.Proxy.Generation.Utils;

/// <summary>NamespaceSymbol helper methods.</summary>
internal static class NamespaceSymbolExtension
{
    public static string GetNamespaceOrAssemblyName(this INamespaceSymbol symbol)
        => symbol.IsGlobalNamespace
            ? symbol.ContainingAssembly.Name
            : symbol.ToString();
}
