using Microsoft.CodeAnalysis;
using System.Collections.Immutable;
using System.Text;

namespace Eldeza.Interceptors.Proxy.Generation.Emitters;

/// <summary>
/// Writes what an interceptor does around a call. <c>proceedFormat</c> is the call on the target
/// with a <c>{0}</c> for the arguments; the parameters in <c>skip</c> are not passed.
/// </summary>
internal interface IProxyBodyEmitter
{
    /// <summary>Writes the body of a method or an event accessor.</summary>
    void EmitMethodBody(StringBuilder source, IMethodSymbol interfaceMethod, INamedTypeSymbol interceptableClass, string proceedFormat, ImmutableArray<IParameterSymbol> skip = default);

    /// <summary>Writes the body of a property getter.</summary>
    void EmitPropertyGetBody(StringBuilder source, IMethodSymbol getter, INamedTypeSymbol interceptableClass, string proceedFormat, ImmutableArray<IParameterSymbol> skip);

    /// <summary>Writes the body of a property setter.</summary>
    void EmitPropertySetBody(StringBuilder source, IMethodSymbol setter, INamedTypeSymbol interceptableClass, string proceedFormat, ImmutableArray<IParameterSymbol> skip);
}
