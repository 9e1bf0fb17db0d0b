/*
 * Writes the proxy's field declarations: first a readonly target field typed by each interface,
 * then each interceptor field's text.
 */
using Eldeza.Interceptors.Proxy.Generation.Emitters.Utils;
using Eldeza.Interceptors.Proxy.Generation.Interceptors;
using Microsoft.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Text;

namespace Eldeza.Interceptors.Proxy.Generation.Emitters.Default;

/// <summary>
/// Writes one target field per interface (<c>__item0</c>, <c>__item1</c>, ...), then the
/// interceptor's fields.
/// </summary>
[Localizable(false)]
internal sealed class DefaultFieldsEmitter : IFieldsEmitter
{
    /// <inheritdoc />
    public void EmitFields(StringBuilder source, ImmutableArray<INamedTypeSymbol> interfaces, ImmutableArray<FieldInfo> fields)
    {
        for (var i = 0; i < interfaces.Length; i++)
        {
            // Names come from the index through `GetTargetFieldByIndex`, the same mapping the
            // constructor uses when it casts the proxied object into field i.
            source.AppendLine($"private readonly {interfaces[i]} {i.GetTargetFieldByIndex()};");
        }

        foreach (var field in fields)
        {
            // `FieldInfo.ToString` gives the whole declaration line.
            source.AppendLine(field.ToString());
        }
    }
}
