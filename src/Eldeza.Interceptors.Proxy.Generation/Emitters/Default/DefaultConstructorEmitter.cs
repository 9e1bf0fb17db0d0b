using Eldeza.Interceptors.Proxy.Generation.Emitters.Utils;
using Eldeza.Interceptors.Proxy.Generation.Interceptors;
using Eldeza.Interceptors.Proxy.Generation.Utils;
using Microsoft.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace Eldeza.Interceptors.Proxy.Generation.Emitters.Default;

/// <summary>
/// Writes the proxy's constructor: it takes the proxied object (typed as its interface when there
/// is one, else as object) and each field that is not created with new(), checks them for null
/// and casts the object to every interface's target field.
/// </summary>
[Localizable(false)]
internal sealed class DefaultConstructorEmitter : IConstructorEmitter
{
    /// <inheritdoc />
    public void EmitConstructor(StringBuilder source, ImmutableArray<INamedTypeSymbol> interfaces, ImmutableArray<FieldInfo> fields, string proxyClassName)
    {
        const string value = GeneratorProperties.ProxiedObjectArgumentName;
        var valueType = interfaces.Length == 1 ? interfaces[0].ToString() : "object";
        var parameters = fields
            .Where(field => !field.DefaultInitialization)
            .Select(field => ", " + field.ToConstructorParameterString());

        source.AppendLine($"internal {proxyClassName}({valueType} {value}{string.Concat(parameters)})");
        using (source.PlaceBrace())
        {
            source.AppendLine($"ThrowIf.Argument.IsNull({value}, nameof({value}));");
            foreach (var field in fields)
            {
                if (!field.DefaultInitialization)
                {
                    source.AppendLine(field.CheckArgumentForNull());
                }

                source.AppendLine(field.Initialize());
            }

            for (var i = 0; i < interfaces.Length; i++)
            {
                source.AppendLine($"this.{i.GetTargetFieldByIndex()} = ({interfaces[i]}){value};");
            }
        }
    }
}
