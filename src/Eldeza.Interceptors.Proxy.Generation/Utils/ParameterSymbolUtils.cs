using Microsoft.CodeAnalysis;
using System;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;
using Guard;

namespace Eldeza.Interceptors.Proxy.Generation.Utils;

/// <summary>ParameterSymbol helper methods.</summary>
[Localizable(isLocalizable: false)]
internal static class ParameterSymbolUtils
{
    /// <summary>Get attributes for the given IParameterSymbol.</summary>
    /// <param name="parameterSymbol">Parameter symbol being tested.</param>
    private static string GetAttributes(IParameterSymbol parameterSymbol)
    {
        // Compiler-emitted nullability attributes are dropped because the nullable context of the
        // generated file already conveys them.
        var filteredAttributes = parameterSymbol
            .GetAttributes()
            .Where(attribute => !attribute
                    .ToString()
                    .Contains("NullableAttribute"))
            .ToImmutableArray();

        // All kept attributes share one bracket list, e.g. "[A, B]"; none gives an empty string.
        return filteredAttributes.IsDefaultOrEmpty
                ? string.Empty
                : $"[{string.Join(", ", filteredAttributes)}]";
    }

    /// <summary>Gets the ref, in or out modifier of the specified parameter.</summary>
    /// <param name="parameterSymbol">Parameter symbol being analysed.</param>
    /// <returns>The ref, in or out modifier of the specified parameter.</returns>
    /// <exception cref="ArgumentNullException">Thrown when any parameter is
    /// null.</exception>
    public static string GetModifier(this IParameterSymbol parameterSymbol)
    {
        ThrowIf.Argument
            .IsNull(parameterSymbol, nameof(parameterSymbol));

        // Any other RefKind throws, so parameters of an unlisted kind make generation fail.
        return parameterSymbol.RefKind switch
        {
            RefKind.None => string.Empty,
            RefKind.Ref => "ref",
            RefKind.Out => "out",
            RefKind.In => "in",
            _ => throw new ArgumentOutOfRangeException()
        };
    }

    /// <summary>Returns a syntax to be used in Methods definitions.
    /// "(parameter1, parameter2, ...)".</summary>
    /// <param name="parameterSymbols">Parameter list being analised.</param>
    public static string ToString(ImmutableArray<IParameterSymbol> parameterSymbols)
    {
        // Empty parts still leave their separating spaces, e.g. "  int @x"; the output is
        // normalized after parsing.
        return string.Join(
            ", ",
            parameterSymbols
                .Select(parameter =>
                    $"{GetAttributes(parameter)} " +
                    $"{GetModifier(parameter)} " +
                    $"{parameter.Type} {GeneratedName(parameter)}"));
    }

    /// <summary>Append a "@" to the definition.</summary>
    /// <param name="parameterSymbol">Parameter symbol being analysed.</param>
    public static string GeneratedName(this IParameterSymbol parameterSymbol)
    {
        ThrowIf.Argument
            .IsNull(parameterSymbol, nameof(parameterSymbol));

        // The @ prefix lets parameter names that are C# keywords, such as "@class", compile.
        return $"@{parameterSymbol.Name}";
    }
}
