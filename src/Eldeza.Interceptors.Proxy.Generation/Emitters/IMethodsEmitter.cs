using Microsoft.CodeAnalysis;
using System.Collections.Immutable;
using System.Text;

namespace Eldeza.Interceptors.Proxy.Generation.Emitters;

/// <summary>Writes the proxy's methods.</summary>
internal interface IMethodsEmitter
{
    /// <summary>Writes one method for each intercepted interface method.</summary>
    void EmitMethods(StringBuilder source, INamedTypeSymbol interceptableClass, ImmutableArray<INamedTypeSymbol> interfaces, IProxyBodyEmitter bodyEmitter);
}
