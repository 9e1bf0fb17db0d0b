using Microsoft.CodeAnalysis;
using Guard;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Eldeza.Interceptors.Proxy.Generation.Utils;

/// <summary>Symbol utilities.</summary>
internal static class SymbolUtils
{
    /// <summary>Gets the using directives list needed to build a namespace on part of <paramref name="symbols"/>.</summary>
    /// <param name="symbols">Symbols to test.</param>
    /// <param name="parent">Symbol where the <paramref name="symbols"/> will be used.</param>
    /// <returns>List of needed using directives.</returns>
    public static SortedSet<string> GetUsingDirectives(
        this IEnumerable<ISymbol> symbols,
        ISymbol parent)
    {
        // SortedSet keeps directives unique and in ordinal order, giving stable output across
        // runs.
        var usingDirectives = new SortedSet<string>();
        var parentNamespace = parent.ContainingNamespace;

        foreach (var symbol in symbols)
        {
            // Global-namespace types need no using, and a global namespace prints as a name that
            // cannot be imported.
            if (symbol.ContainingNamespace.IsGlobalNamespace)
            {
                continue;
            }

            // The parent's own namespace is already in scope inside the generated namespace block.
            if (symbol.ContainingNamespace
                .Equals(parentNamespace, SymbolEqualityComparer.Default))
            {
                continue;
            }

            usingDirectives.Add(symbol.ContainingNamespace.ToString());
        }

        return usingDirectives;
    }

    /// <summary>Gets the access modifier for target symbol.</summary>
    /// <param name="symbol">Target symbol to check.</param>
    /// <param name="defaultAccessibility">Value returned in case of Accessibility.NotApplicable.</param>
    /// <exception cref="ArgumentNullException">Thrown when any parameter is null.</exception>
    [Localizable(isLocalizable: false)]
    public static string GetAccessModifier(this ISymbol symbol, string defaultAccessibility)
    {
        ThrowIf.Argument.IsNull(symbol, nameof(symbol));
        ThrowIf.Argument.IsNull(defaultAccessibility, nameof(defaultAccessibility));

        // Accessibility has no C# keyword when NotApplicable, so the caller's default is used;
        // unknown values throw.
        return symbol.DeclaredAccessibility switch
        {
            Accessibility.NotApplicable => defaultAccessibility,
            Accessibility.Private => "private",
            Accessibility.ProtectedOrInternal => "protected internal",
            Accessibility.ProtectedAndInternal => "private protected",
            Accessibility.Protected => "protected",
            Accessibility.Internal => "internal",
            Accessibility.Public => "public",
            _ => throw new ArgumentOutOfRangeException()
        };
    }
}
