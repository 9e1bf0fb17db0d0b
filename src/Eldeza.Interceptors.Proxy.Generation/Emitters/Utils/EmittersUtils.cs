/*
 * Turns Roslyn symbols into text fragments for the proxy emitters: generated field, handler and
 * event names, argument lists, property access syntax and the statement that forwards a call to
 * the wrapped object. The GetSymbols overloads choose which interface or class members get
 * proxied, deduplicating so the same member is not yielded twice. GetProceedStatement uses
 * GetReturnType to decide whether the forwarded call's result is captured in a local and what type
 * that local has. The disposable lookups find IDisposable or IAsyncDisposable anywhere in a
 * class's interface set.
 */
using Eldeza.Interceptors.Proxy.Generation.Utils;

using Guard;

using Microsoft.CodeAnalysis;

using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;

namespace Eldeza.Interceptors.Proxy.Generation.Emitters.Utils;

[Localizable(false)]
internal static partial class EmittersUtils
{
    /// <summary>
    /// Simple metadata names, so the generic entry carries the arity suffix (Task`1) and the other
    /// is plain Task.
    /// </summary>
    private static readonly ImmutableArray<string> TaskTypes =
        ImmutableArray.Create(typeof(System.Threading.Tasks.Task<>).Name, nameof(System.Threading.Tasks.Task));

    private static readonly ImmutableArray<string> ValueTaskTypes =
        ImmutableArray.Create(typeof(System.Threading.Tasks.ValueTask<>).Name, nameof(System.Threading.Tasks.ValueTask));

    /// <summary>
    /// Builds the generated field name for the i-th target; for example, 3 gives __item3.
    /// </summary>
    public static string GetTargetFieldByIndex(this int i)
    {
        const string target = "__item";

        return $"{target}{i}";
    }

    /// <summary>
    /// Builds a flat identifier from namespace, containing type, event type name and event name,
    /// with dots turned into underscores; event Changed of type EventHandler on class C in
    /// namespace A.B gives A_B_C_EventHandler_Changed.
    /// </summary>
    public static string GetHandlerName(this IEventSymbol eventSymbol)
    {
        ThrowIf.Argument.IsNull(eventSymbol);

        string @namespace = eventSymbol.ContainingSymbol.ContainingNamespace.GetNamespaceOrAssemblyName().Replace('.', '_');

        return $"{@namespace}_{eventSymbol.ContainingSymbol.Name}_{eventSymbol.Type.Name}_{eventSymbol.Name}";
    }

    /// <summary>
    /// Ref-like types cannot be boxed, so they are turned into their ToString() text, or into a
    /// fixed string literal when the type declares no parameterless ToString; GetMembers sees only
    /// members declared on the type itself, not inherited ones.
    /// </summary>
    public static string GetTypeValue(ITypeSymbol type, string name)
    {
        if (!type.IsRefLikeType)
        {
            return name;
        }

        if (type.GetMembers().OfType<IMethodSymbol>().Any(method => method.Name.Equals("ToString") && method.Parameters.Length == 0))
        {
            return $"{name}.ToString()";
        }

        return "\"RefLike type without ToString() method\"";
    }

    /// <summary>
    /// Gives the type of the value the forwarded call yields, or null when there is nothing to
    /// capture: void gives null, and for an async ValueTask class method ValueTask&lt;T&gt; unwraps
    /// to T while non-generic ValueTask gives null.
    /// </summary>
    public static ITypeSymbol? GetReturnType(this IMethodSymbol interfaceMethod, IMethodSymbol classMethod)
    {
        if (interfaceMethod.ReturnsVoid)
        {
            return null;
        }

        if (IsAsyncValueTaskMethod(classMethod)
            && interfaceMethod.ReturnType is INamedTypeSymbol valueTask)
        {
            return valueTask.TypeArguments.Length > 0 ? valueTask.TypeArguments[0] : null;
        }

        return interfaceMethod.ReturnType;
    }

    /// <summary>
    /// Fills the {0} slot of proceedFormat with the argument list and returns a statement without a
    /// trailing semicolon; format _target.Get({0}), parameter id, awaiting and result int give
    /// roughly int __returnValue__ = await _target.Get(id).ConfigureAwait(false), and with no
    /// result only the call expression remains.
    /// </summary>
    public static string GetProceedStatement(
        this IMethodSymbol interfaceMethod,
        IMethodSymbol classMethod,
        bool hasAwaitKeyword, string proceedFormat,
        ImmutableArray<IParameterSymbol> skipParameters)
    {
        // Parameters in skipParameters are left out of the forwarded call; a default or empty
        // array keeps them all.
        IEnumerable<IParameterSymbol> parameters = skipParameters.IsDefaultOrEmpty
            ? interfaceMethod.Parameters
            : interfaceMethod.Parameters.Except(skipParameters);

        // The await keyword and ConfigureAwait(false) are added or omitted together, so a
        // synchronous call never gets ConfigureAwait.
        string sAwait = hasAwaitKeyword ? "await " : string.Empty;
        string configureAwait = hasAwaitKeyword ? ".ConfigureAwait(false)" : string.Empty;

        IEnumerable<string> arguments = parameters.Select(parameter =>
        {
            string modifier = ParameterSymbolUtils.GetModifier(parameter);

            return $"{modifier} {ParameterSymbolUtils.GeneratedName(parameter)}";
        });

        string invocation = string.Format(proceedFormat, string.Join(", ", arguments));

        ITypeSymbol? returnType = GetReturnType(interfaceMethod, classMethod);
        if (returnType is null)
        {
            return $"{sAwait}{invocation}{configureAwait}";
        }

        const string returnTypeIdentifier = "__returnValue__";

        return $"{returnType} {returnTypeIdentifier} = {sAwait}{invocation}{configureAwait}";
    }

    /// <summary>
    /// Yields each interface member whose class implementation has kind T and passes
    /// isValid(implementation, interfaceMember), paired with its interface's index; when members of
    /// two interfaces map to the same implementation, only the first met is yielded, and
    /// unimplemented members are skipped.
    /// </summary>
    public static IEnumerable<(T, int)> GetSymbols<T>(this INamedTypeSymbol classSymbol, ImmutableArray<INamedTypeSymbol> interfaces, Func<T, T, bool> isValid)
        where T : ISymbol
    {
        var targetSymbols = new HashSet<ISymbol>(SymbolEqualityComparer.Default);

        for (int i = 0; i < interfaces.Length; i++)
        {
            var symbols = interfaces[i].GetMembers().OfType<T>();

            foreach (var interfaceSymbol in symbols)
            {
                var classSymbolMember = classSymbol.FindImplementationForInterfaceMember(interfaceSymbol);

                if (classSymbolMember is T symbol)
                {
                    if (isValid(symbol, interfaceSymbol)
                        && targetSymbols.Add(symbol))
                    {
                        yield return (interfaceSymbol, i);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Yields members of kind T declared on classSymbol itself that pass isValid, each at most
    /// once; members whose ContainingType is another type are excluded.
    /// </summary>
    public static IEnumerable<T> GetSymbols<T>(this INamedTypeSymbol classSymbol, Func<T, INamedTypeSymbol, bool> isValid)
        where T : ISymbol
    {
        var targetSymbols = new HashSet<ISymbol>(SymbolEqualityComparer.Default);

        var symbols = classSymbol.GetMembers().OfType<T>();

        foreach (var symbol in symbols)
        {
            if (SymbolEqualityComparer.Default.Equals(symbol.ContainingType, classSymbol))
            {
                if (isValid(symbol, classSymbol))
                {
                    if (targetSymbols.Add(symbol))
                    {
                        yield return symbol;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Public maps to an empty string so a public accessor is written with no modifier; any other
    /// access modifier is returned as is.
    /// </summary>
    public static string GetPropertyMethodModifier(this IMethodSymbol method)
    {
        string modifier = SymbolUtils.GetAccessModifier(method, string.Empty);
        if (modifier.Equals("public"))
        {
            return string.Empty;
        }

        return modifier;
    }

    /// <summary>
    /// An indexer becomes this[...] with its declared parameter list; any other property is just
    /// its name.
    /// </summary>
    public static string GetPropertyDeclarationText(this IPropertySymbol propertySymbol)
    {
        return propertySymbol.IsIndexer
            ? $"this[{ParameterSymbolUtils.ToString(propertySymbol.Parameters)}]"
            : propertySymbol.Name;
    }

    /// <summary>
    /// Text appended to a receiver: an indexer gives a bracketed, comma-joined list of generated
    /// parameter names, a plain property P gives .P.
    /// </summary>
    public static string GetPropertyAccessText(this IPropertySymbol propertySymbol)
    {
        return propertySymbol.IsIndexer
            ? $"[{string.Join(",", propertySymbol.Parameters.Select(p => ParameterSymbolUtils.GeneratedName(p)))}]"
            : $".{propertySymbol.Name}";
    }

    /// <summary>
    /// Same shape as GetHandlerName but without the event type, for example A_B_C_Changed.
    /// </summary>
    public static string GetExplicitEventName(this IEventSymbol eventSymbol)
    {
        string @namespace = eventSymbol.ContainingSymbol.ContainingNamespace.GetNamespaceOrAssemblyName().Replace('.', '_');

        return $"{@namespace}_{eventSymbol.ContainingSymbol.Name}_{eventSymbol.Name}";
    }

    /// <summary>
    /// Appends ? only when the event type is not annotated, so System.EventHandler becomes
    /// System.EventHandler?; annotated or oblivious types are kept unchanged.
    /// </summary>
    public static string GetTargetType(this IEventSymbol eventSymbol)
    {
        string namePlaceholder = eventSymbol.Type.ToString();

        if (eventSymbol.Type.NullableAnnotation == NullableAnnotation.NotAnnotated)
        {
            namePlaceholder += "?";
        }

        return namePlaceholder;
    }

    /// <summary>
    /// A parameter named sender whose type name is object or Object is replaced by this, so the
    /// proxy itself is passed; every other parameter is passed under its generated name.
    /// </summary>
    public static IEnumerable<string> GetInvocationParameters(this IMethodSymbol methodSymbol)
    {
        foreach (var p in methodSymbol.Parameters)
        {
            if (p.Type.Name.Equals("object") || p.Type.Name.Equals("Object"))
            {
                if (p.Name.Equals("sender"))
                {
                    yield return "this";
                    continue;
                }
            }
            yield return ParameterSymbolUtils.GeneratedName(p);
        }
    }

    public static INamedTypeSymbol? FindIDisposableInterface(this INamedTypeSymbol classSymbol)
        => classSymbol.AllInterfaces.FirstOrDefault(i => i.SpecialType == SpecialType.System_IDisposable);

    public static INamedTypeSymbol? FindIAsyncDisposableInterface(this INamedTypeSymbol classSymbol)
        => classSymbol.AllInterfaces.FirstOrDefault(i => IsIAsyncDisposableInterface(i));

    /// <summary>
    /// Matches System.IAsyncDisposable by kind, simple name and namespace text rather than by
    /// symbol identity.
    /// </summary>
    public static bool IsIAsyncDisposableInterface(this INamedTypeSymbol iface) 
        => iface.TypeKind == TypeKind.Interface
            && iface.Name == "IAsyncDisposable"
            && iface.ContainingNamespace?.ToDisplayString() == "System";
}
