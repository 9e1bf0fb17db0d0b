/*
 * Turns a method's type parameters into C# where clauses, one line per constrained parameter, by
 * collecting each parameter's constraint keywords and types in declaration order. Parameters with
 * no constraints contribute nothing, so a fully unconstrained list yields an empty string.
 */
using Microsoft.CodeAnalysis;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Text;
using Prisarix.Extensions;

namespace Eldeza.Interceptors.Proxy.Generation.Utils;

/// <summary>
/// Builds "where" clauses for generic parameters, one line each.
/// </summary>
[Localizable(isLocalizable: false)]
internal static class TypeParametersUtils
{
    /// <summary>
    /// GetConstraint runs twice per parameter, once to test and once to append, and each clause
    /// ends with a newline.
    /// </summary>
    public static string GetConstraints(this ImmutableArray<ITypeParameterSymbol> typeParameters)
    {
        var stringBuilder = new StringBuilder();

        foreach (var typeParameter in typeParameters)
        {
            // Parameters without constraints add no line.
            if (GetConstraint(typeParameter) != string.Empty)
            {
                stringBuilder.AppendLine(GetConstraint(typeParameter));
            }
        }

        return stringBuilder.ToString();
    }

    private static string GetConstraint(ITypeParameterSymbol typeSymbols)
    {
        var constraints = new List<string>();

        // Order follows C# rules: primary constraints first, then types, with new() last.
        if (typeSymbols.HasNotNullConstraint)
        {
            constraints.Add("notnull");
        }

        if (typeSymbols.HasReferenceTypeConstraint)
        {
            constraints.Add("class");
        }

        // The else keeps struct from being added beside unmanaged, since C# allows only one of
        // them.
        if (typeSymbols.HasUnmanagedTypeConstraint)
        {
            constraints.Add("unmanaged");
        }

        else if (typeSymbols.HasValueTypeConstraint)
        {
            constraints.Add("struct");
        }

        foreach (var constraintType in typeSymbols.ConstraintTypes)
        {
            constraints.Add(constraintType.ToDisplayString());
        }

        if (typeSymbols.HasConstructorConstraint)
        {
            constraints.Add("new()");
        }

        if (constraints.IsEmpty())
        {
            return string.Empty;
        }

        // A parameter TKey with notnull and one interface gives "where TKey: notnull,
        // System.IComparable<TKey>".
        return $"where {typeSymbols.ToDisplayString()}: {string.Join(", ", constraints)}";
    }
}
