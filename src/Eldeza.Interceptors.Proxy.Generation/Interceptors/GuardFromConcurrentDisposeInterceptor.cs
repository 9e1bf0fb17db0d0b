/*
 * Configures the GuardFromConcurrentDispose interceptor: it pairs its own proxy-body emitter with
 * the shared default and interface emitters and gives the proxy a DisposeBlockerScopeManager
 * field. Classes are selected by name prefix, an excluded-name list, a logging attribute and a
 * base type named BaseDisposable or BaseDisposableAsync.
 */
using Eldeza.Interceptors.Proxy.Generation.Emitters;
using Eldeza.Interceptors.Proxy.Generation.Emitters.Default;
using Eldeza.Interceptors.Proxy.Generation.Emitters.GuardFromConcurrentDispose;
using Eldeza.Interceptors.Proxy.Generation.Emitters.InterfaceEmitters;

using Microsoft.CodeAnalysis;

using System;
using System.Collections.Immutable;
using System.Linq;
using System.ComponentModel;

namespace Eldeza.Interceptors.Proxy.Generation.Interceptors;

[Localizable(false)]
internal sealed class GuardFromConcurrentDisposeInterceptor : BaseInterceptor, IInterceptor
{
    private const string AcceptableNamePrefix = "Concurrent";
    private const string Name = "GuardFromConcurrentDispose";

    /// <summary>
    /// defaultInitialization true makes Initialize emit _disposeBlockerScopeManager = new(); rather
    /// than copying a parameter.
    /// </summary>
    private static readonly ImmutableArray<FieldInfo> Fields = ImmutableArray.Create
    (
        new FieldInfo("DisposeBlockerScopeManager", "disposeBlockerScopeManager", fieldModifiers: ImmutableArray.Create("private", "readonly"), defaultInitialization: true)
    );

    private static readonly ImmutableArray<string> UsingDirectives = ImmutableArray.Create
    (
        "System",
        "System.Diagnostics",
        "System.Reflection",
        "System.Runtime.CompilerServices",
        "System.Threading",
        "System.Threading.Tasks",
        "Prisarix.Scaffolding",
        "System.Text",
        "Guard"
    );

    /// <summary>
    /// Base types are matched by simple name only, at any depth in the inheritance chain.
    /// </summary>
    private readonly ImmutableArray<string> _triggerTypeNames = ImmutableArray.Create
    (
            "BaseDisposable",
            "BaseDisposableAsync"
    );

    /// <summary>
    /// Exact class names rejected even when they carry the accepted prefix.
    /// </summary>
    private readonly ImmutableArray<string> _prohibitedTypeNames = ImmutableArray.Create
    (
        "ConcurrentDisposable",
        "ConcurrentDisposableAsync",
        "Disposable"
    );

    public GuardFromConcurrentDisposeInterceptor()
        : base(
            new InterceptorMetaData(Name, Fields, UsingDirectives),
            new DefaultUsingDirectivesEmitter(),
            new DefaultFieldsEmitter(),
            new DefaultConstructorEmitter(),
            new InterfaceMethodsEmitter(),
            new InterfacePropertiesEmitter(),
            new InterfaceEventsEmitter(),
            new GuardFromConcurrentDisposeProxyBodyEmitter()
        )
    {
    }

    /// <summary>
    /// A "Concurrent*" class registered by attribute (as the call logger's) that derives from one
    /// of the trigger types, other than the disposable bases themselves.
    /// </summary>
    public bool CanIntercept(INamedTypeSymbol classSymbol)
    {
        // The prefix test is ordinal and case-sensitive, so concurrentCache is rejected. The
        // attribute test matches CallLoggerInterceptor.CanIntercept, so every class accepted here
        // is accepted by that interceptor too.
        if (!classSymbol.Name.StartsWith(AcceptableNamePrefix, StringComparison.Ordinal)
            || _prohibitedTypeNames.Contains(classSymbol.Name)
            || !classSymbol.GetAttributes().Any(a => a.AttributeClass is { } type && GeneratorProperties.LoggingAttributes.Contains(type.Name)))
        {
            return false;
        }

        // Walks base types upward until System.Object's null BaseType; ConcurrentCache : CacheBase
        // : BaseDisposableAsync returns true at the second step. Interfaces are not considered.
        for (var baseType = classSymbol.BaseType; baseType is not null; baseType = baseType.BaseType)
        {
            if (_triggerTypeNames.Contains(baseType.Name))
            {
                return true;
            }
        }

        return false;
    }
}
