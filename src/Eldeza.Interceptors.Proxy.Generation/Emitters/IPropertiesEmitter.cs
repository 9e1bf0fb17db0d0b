using Microsoft.CodeAnalysis;
using System.Collections.Immutable;
using System.Text;

namespace Eldeza.Interceptors.Proxy.Generation.Emitters;

/// <summary>Writes the proxy's properties.</summary>
internal interface IPropertiesEmitter
{
    /// <summary>Writes one property for each intercepted interface property.</summary>
    void EmitProperties(StringBuilder source, INamedTypeSymbol interceptableClass, ImmutableArray<INamedTypeSymbol> interfaces, IProxyBodyEmitter bodyEmitter);
}
