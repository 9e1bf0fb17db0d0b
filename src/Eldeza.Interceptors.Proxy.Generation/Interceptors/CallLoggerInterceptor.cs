/*
 * Configures the CallLogger interceptor: it hands its metadata and a fixed set of default,
 * interface and call-logger body emitters to BaseInterceptor, and accepts any class carrying a
 * logging attribute. Its proxy gets a private readonly ILogger field.
 */
using Eldeza.Interceptors.Proxy.Generation.Emitters;
using Eldeza.Interceptors.Proxy.Generation.Emitters.CallLogger;
using Eldeza.Interceptors.Proxy.Generation.Emitters.Default;
using Eldeza.Interceptors.Proxy.Generation.Emitters.InterfaceEmitters;

using Microsoft.CodeAnalysis;

using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;

namespace Eldeza.Interceptors.Proxy.Generation.Interceptors;

[Localizable(false)]
internal sealed class CallLoggerInterceptor : BaseInterceptor, IInterceptor
{
    private const string Name = "CallLogger";
    /// <summary>
    /// defaultInitialization false makes FieldInfo.Initialize emit _logger = logger; copying a
    /// like-named parameter instead of creating the logger with new().
    /// </summary>
    private static readonly ImmutableArray<FieldInfo> Fields = ImmutableArray.Create
    (
        new FieldInfo("ILogger", "logger", fieldModifiers: ImmutableArray.Create("private", "readonly"), defaultInitialization: false)
    );
    private static readonly ImmutableArray<string> UsingDirectives = ImmutableArray.Create
    (
        "System",
        "System.Diagnostics",
        "System.Reflection",
        "System.Runtime.CompilerServices",
        "System.Threading.Tasks",
        "Prisarix.Common.Logging",
        "System.Text",
        "Guard"
    );

    public CallLoggerInterceptor()
        : base
          (
              new InterceptorMetaData(Name, Fields, UsingDirectives),
              new DefaultUsingDirectivesEmitter(),
              new DefaultFieldsEmitter(),
              new DefaultConstructorEmitter(),
              new InterfaceMethodsEmitter(),
              new InterfacePropertiesEmitter(),
              new InterfaceEventsEmitter(),
              new CallLoggerProxyBodyEmitter()
          )
    { }

    /// <summary>
    /// Attributes are matched by simple class name against GeneratorProperties.LoggingAttributes,
    /// so the namespace is ignored; attributes whose class is null are skipped, and the first match
    /// returns true.
    /// </summary>
    public bool CanIntercept(INamedTypeSymbol classSymbol)
    {
        foreach (var attributeData in classSymbol.GetAttributes())
        {
            INamedTypeSymbol? attributeType = attributeData.AttributeClass;
            if (attributeType is null)
            {
                continue;
            }

            if (GeneratorProperties.LoggingAttributes.Contains(attributeType.Name))
            {
                return true;
            }
        }

        return false;
    }
}
