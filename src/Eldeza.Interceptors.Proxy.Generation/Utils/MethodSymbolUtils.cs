using Microsoft.CodeAnalysis;
using Guard;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Eldeza.Interceptors.Proxy.Generation.Utils;

/// <summary>MethodSymbol helper methods.</summary>
[Localizable(isLocalizable: false)]
internal static class MethodSymbolUtils
{
    /// <summary>Check if the method is Async.</summary>
    /// <param name="methodSymbol">Method symbol being tested.</param>
    /// <exception cref="ArgumentNullException">Thrown when
    /// methodSymbol is null.</exception>
    public static bool IsAsync(this IMethodSymbol methodSymbol)
    {
        ThrowIf.Argument
            .IsNull(methodSymbol, nameof(methodSymbol));

        // Symbols from source report IsAsync directly; symbols from metadata lose the async
        // modifier and keep only the state-machine attribute checked below.
        if (methodSymbol.IsAsync)
        {
            return true;
        }

        var attributes = methodSymbol.GetAttributes();
        foreach (var attribute in attributes)
        {
            var attributeClass = attribute.AttributeClass;
            if (attributeClass is null)
            {
                continue;
            }

            // Compared by full name as text, since the attribute type is not resolved against the
            // compilation.
            if (attributeClass.ToString()
                .Equals(typeof(AsyncStateMachineAttribute).FullName, StringComparison.Ordinal))
            {
                return true;
            }
        }

        return false;
    }
		
	/// <summary>
	///     Gets the return value modifiers for specified symbol.
	/// </summary>
	/// <param name="methodSymbol">Method symbol to get return value modifiers of.</param>
	/// <returns>A string containing return value modifiers in case of ref, ref readonly
	/// or empty string if there is none.</returns>
	/// <exception cref="ArgumentNullException">Thrown when any parameter is null.</exception>
	public static string GetReturnValueModifiers(this IMethodSymbol methodSymbol)
	{
		ThrowIf.Argument.IsNull(methodSymbol, nameof(methodSymbol));
		// ReturnsByRef and ReturnsByRefReadonly are checked separately, so a plain ref return
		// yields "ref" and a readonly one "ref readonly".
		if (methodSymbol.ReturnsByRef)
		{
			return "ref";
		}

		if (methodSymbol.ReturnsByRefReadonly)
		{
			return "ref readonly";
		}

		return string.Empty;
	}

    /// <summary>Generates a list of generics for
    /// methodSymbol in the syntax "&lt;T1, T2, T3&gt;"</summary>
    /// <param name="methodSymbol">Method symbol.</param>
    public static string GetGenericParameters(this IMethodSymbol methodSymbol)
    {
        ThrowIf.Argument
            .IsNull(methodSymbol, nameof(methodSymbol));

        var typeArguments = string.Empty;
        var typeParameters = methodSymbol.TypeParameters;
        if (typeParameters.Length > 0)
        {
            // Type parameters print by name, e.g. T and TKey give "<T, TKey>"; constraints are
            // produced elsewhere.
            typeArguments = $"<{string.Join(", ", typeParameters)}>";
        }

        return typeArguments;
    }
}
