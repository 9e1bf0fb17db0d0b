/*
 * Walks a namespace tree depth-first with an explicit stack and lazily yields each type declared
 * directly in a namespace; nested types are never visited because only namespaces are pushed.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.CodeAnalysis;

namespace Eldeza.DeliveryGuards.Generation
{
    /// <summary>
    /// Enumerates every top-level type of an assembly across all namespaces.
    /// </summary>
    [Localizable(false)]
    internal static class AssemblyTypesTraversal
    {
        public static IEnumerable<INamedTypeSymbol> EnumerateTopLevelTypes(INamespaceSymbol root)
        {
            var pending = new Stack<INamespaceSymbol>();
            pending.Push(root);
            // Child namespaces are popped in reverse push order, so the yield order is neither
            // sorted nor declaration order, and callers must not rely on it.
            while (pending.Count > 0)
            {
                foreach (var member in pending.Pop().GetMembers())
                {
                    if (member is INamespaceSymbol childNamespace)
                    {
                        pending.Push(childNamespace);
                    }
                    else if (member is INamedTypeSymbol type)
                    {
                        yield return type;
                    }
                }
            }
        }
    }
}
