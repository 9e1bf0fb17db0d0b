using Eldeza.Interceptors.Proxy.Generation.Utils;
using Microsoft.CodeAnalysis;

namespace Eldeza.Interceptors.Proxy.Generation.Emitters.Utils;

/// <summary>Task and ValueTask tests on the metadata names kept in <see cref="TaskTypes"/> and <see cref="ValueTaskTypes"/>.</summary>
internal static partial class EmittersUtils
{
    /// <summary>Whether the metadata name is Task's or Task&lt;T&gt;'s.</summary>
    public static bool IsTaskType(this string metadataName) => TaskTypes.Contains(metadataName);

    /// <summary>Whether the method returns ValueTask or ValueTask&lt;T&gt;.</summary>
    public static bool IsValueTaskMethod(this IMethodSymbol method) => ValueTaskTypes.Contains(method.ReturnType.MetadataName);

    /// <summary>Whether the method is async and returns ValueTask or ValueTask&lt;T&gt;.</summary>
    public static bool IsAsyncValueTaskMethod(this IMethodSymbol method) => method.IsAsync() && method.IsValueTaskMethod();
}
