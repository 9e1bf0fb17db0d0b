using Microsoft.CodeAnalysis;
using Guard;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Eldeza.Interceptors.Proxy.Generation.Utils;

/// <summary>NamedTypeSymbol helper methods.</summary>
[Localizable(isLocalizable: false)]
internal static class NamedTypeSymbolUtils
{
    /// <summary>Get the name and generic arguments (if any) for the given named type symbol.</summary>
    /// <param name="namedTypeSymbol">A named type symbol.</param>
    /// <returns>Name with &lt;Generic Arguments&gt;.</returns>
    /// <exception cref="ArgumentNullException">Thrown when namedTypeSymbol is null.</exception>
    public static string GetNameWithGenericArguments(this INamedTypeSymbol namedTypeSymbol)
    {
        ThrowIf.Argument
            .IsNull(namedTypeSymbol, nameof(namedTypeSymbol));

        // Type arguments are rendered with their display text, e.g. a Dictionary of string and int
        // gives "Dictionary<string, int>".
        return namedTypeSymbol.TypeArguments.IsEmpty
            ? namedTypeSymbol.Name
            : $"{namedTypeSymbol.Name}<{string.Join(", ", namedTypeSymbol.TypeArguments)}>";
    }

    /// <summary>
    /// Breadth-first walk over base types and interfaces; results are sorted by name with type
    /// arguments and deduplicated by full name, so generic instances with different arguments stay distinct.
    /// </summary>
    public static SortedSet<INamedTypeSymbol> GetAllInterfaces(this INamedTypeSymbol classSymbol)
    {
        ThrowIf.Argument
            .IsNull(classSymbol, nameof(classSymbol));

        var queue = new Queue<INamedTypeSymbol>();
        var results = new SortedSet<INamedTypeSymbol>(new NamedTypeSymbolComparer());

        queue.Enqueue(classSymbol);

        while (queue.Count > 0)
        {
            var current = queue.Dequeue();

            // An interface seen before is not expanded again, which keeps diamond hierarchies from
            // being walked repeatedly; classes are always expanded.
            if (current.TypeKind is TypeKind.Interface && !results.Add(current))
            {
                continue;
            }

            if (current.BaseType is not null)
            {
                queue.Enqueue(current.BaseType);
            }

            foreach (var interfaceSymbol in current.Interfaces)
            {
                queue.Enqueue(interfaceSymbol);
            }
        }

        return results;
    }

    public static IEnumerable<T> GetInheritedInterfaceMembers<T>(
        this INamedTypeSymbol classSymbol,
        Func<T /* symbol */, bool /* condition */> condition)
        where T : ISymbol
    {
        ThrowIf.Argument
            .IsNull(classSymbol, nameof(classSymbol));

        ThrowIf.Argument
            .IsNull(condition, nameof(condition));

        // Members come only from interfaces, in sorted interface order; a member on two interfaces
        // appears once per interface.
        return GetAllInterfaces(classSymbol)
            .SelectMany(@interface => @interface.GetMembers())
                .OfType<T>()
                    .Where(condition);
    }

    /// <summary>
    ///     Comparer.
    /// </summary>
    private sealed class NamedTypeSymbolComparer : IComparer<INamedTypeSymbol>
    {
        /// <inheritdoc cref="IComparer{T}.Compare(T?, T?)"/>
        public int Compare(INamedTypeSymbol? x, INamedTypeSymbol? y)
        {
            // Types in different namespaces with the same name and arguments are ordered by their
            // full display name, so both are kept.
            var result = string.Compare(
                GetNameWithGenericArguments(x!),
                GetNameWithGenericArguments(y!),
                StringComparison.Ordinal);

            return result != 0
                ? result
                : string.Compare(x!.ToDisplayString(), y!.ToDisplayString(), StringComparison.Ordinal);
        }
    }
}
