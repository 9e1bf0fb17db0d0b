using Eldeza.Interceptors.Proxy.Generation.Interceptors;
using Microsoft.CodeAnalysis;
using System.Collections.Immutable;
using System.Text;

namespace Eldeza.Interceptors.Proxy.Generation.Emitters;

/// <summary>Writes the constructor of a proxy.</summary>
internal interface IConstructorEmitter
{
    /// <summary>Writes the constructor, which takes the proxied object and the interceptor's fields.</summary>
    void EmitConstructor(StringBuilder source, ImmutableArray<INamedTypeSymbol> interfaces, ImmutableArray<FieldInfo> fields, string proxyClassName);
}
