using Eldeza.Interceptors.Proxy.Generation.Interceptors;
using Microsoft.CodeAnalysis;
using System.Collections.Immutable;
using System.Text;

namespace Eldeza.Interceptors.Proxy.Generation.Emitters;

/// <summary>Writes the fields of a proxy: one target field per interface and the interceptor's own.</summary>
internal interface IFieldsEmitter
{
    /// <summary>Writes the fields.</summary>
    void EmitFields(StringBuilder source, ImmutableArray<INamedTypeSymbol> interfaces, ImmutableArray<FieldInfo> fields);
}
