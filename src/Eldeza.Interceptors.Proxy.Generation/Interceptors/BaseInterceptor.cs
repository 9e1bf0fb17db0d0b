/*
 * Writes the C# source of one sealed proxy class for an interceptable class declaration into a
 * StringBuilder. EmitClass resolves the class symbol from the semantic model, then writes using
 * directives and the namespace and class header. It hands the class body to the injected emitters
 * in a fixed order: fields, events, constructor, methods, properties. The metadata supplies the
 * proxy name prefix, the extra using directives and the fields, and the shared body emitter is
 * passed to the events, methods and properties emitters.
 */
using Eldeza.Interceptors.Proxy.Generation.Emitters;
using Eldeza.Interceptors.Proxy.Generation.Utils;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Guard;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Text;

namespace Eldeza.Interceptors.Proxy.Generation.Interceptors;

[Localizable(isLocalizable: false)]
internal abstract class BaseInterceptor
{
    /// <summary>Constructor.</summary>
    protected BaseInterceptor(
        InterceptorMetaData metadata,
        IUsingDirectivesEmitter usingEmitter,
        IFieldsEmitter fieldsEmitter,
        IConstructorEmitter constructorEmitter,
        IMethodsEmitter methodsEmitter,
        IPropertiesEmitter propertiesEmitter,
        IEventsEmitter eventsEmitter,
        IProxyBodyEmitter bodyEmitter)
    {
        // Collaborators are stored without null checks, so a null one only fails when EmitClass or
        // GetProxyName reaches it.
        _metadata = metadata;
        _usingEmitter = usingEmitter;
        _fieldsEmitter = fieldsEmitter;
        _constructorEmitter = constructorEmitter;
        _methodsEmitter = methodsEmitter;
        _propertiesEmitter = propertiesEmitter;
        _eventsEmitter = eventsEmitter;
        _bodyEmitter = bodyEmitter;
    }

    /// <summary>Generates proxy class name for the given target name
    /// interface / class.</summary>
    /// <param name="interceptableClassName">Target interface / class name.</param>
    public string GetProxyName(string interceptableClassName)
    {
        ThrowIf.Argument
            .IsNull(interceptableClassName, nameof(interceptableClassName));

        // The metadata name and target name are joined with no separator or namespace, e.g.
        // metadata named Cache and target OrderService give CacheForOrderService.
        return $"{_metadata.Name}For{interceptableClassName}";
    }

    public void EmitClass(
        StringBuilder source,
        ClassDeclarationSyntax interceptableClass,
        SemanticModel semanticModel)
    {
        ThrowIf.Argument.IsNull(semanticModel, nameof(semanticModel));
        ThrowIf.Argument.IsNull(interceptableClass, nameof(interceptableClass));
        ThrowIf.Argument.IsNull(source, nameof(source));

        // GetDeclaredSymbol yields null when the declaration has no symbol in this model, and the
        // guard below turns that into an exception.
        var classSymbol = semanticModel.GetDeclaredSymbol(interceptableClass)
            as INamedTypeSymbol;

        ThrowIf.Variable.IsNull(classSymbol, nameof(classSymbol));

        var proxyClassName = GetProxyName(classSymbol.Name);

        // The proxy copies the class's declared accessibility and falls back to internal only when
        // it is NotApplicable.
        var accessModifier = SymbolUtils.GetAccessModifier(classSymbol, "internal");
        var inheritedInterfaces = classSymbol.AllInterfaces;
        var classNamespace = classSymbol.ContainingNamespace.GetNamespaceOrAssemblyName();
        // Interface display strings are joined with " ,", e.g. Ns.IA and Ns.IB give " : Ns.IA
        // ,Ns.IB"; with no interfaces the header has no base list.
        var inheritedInterface = inheritedInterfaces.Length == 0
            ? string.Empty
            : " : " + string.Join(" ,", inheritedInterfaces);
        // A separate sorted, deduplicated interface set drives the members, while the header keeps
        // Roslyn's AllInterfaces order.
        var allInterfaces = NamedTypeSymbolUtils
            .GetAllInterfaces(classSymbol)
            .ToImmutableArray();

        source.AppendLine("using Eldeza.Interceptors;");

        _usingEmitter.EmitUsingDirectives(source, interceptableClass, semanticModel, _metadata.UsingDirectives);

        source.AppendLine("#nullable enable");
        // A class in the global namespace gets a namespace named after its assembly.
        source.AppendLine("namespace " + classNamespace);
        // PlaceBrace writes an opening brace now and the closing one when the using block ends, so
        // braces pair around whatever the emitters append.
        using (source.PlaceBrace())
        {
            // These warnings are suppressed from here until the restore after the class's closing
            // brace.
            source.AppendLine("#pragma warning disable CS0414, CS0067, CS0169, CS8604, CS8603");

            if (GeneratorProperties.DebuggerStepThrowFlag)
            {
                source.Append("[System.Diagnostics.DebuggerStepThrough]");
            }

            source.Append("[InterceptorProxyClassAttribute]");
            // The proxy is always sealed and reuses the target's type parameter list and
            // constraint clauses, so a generic Foo<T> where T : class yields a proxy with the same
            // <T> and constraint.
            source.Append(accessModifier + " sealed class " + proxyClassName);

            source.AppendLine(
                $"{interceptableClass.TypeParameterList}" +
                $"{inheritedInterface}");
            source.AppendLine(interceptableClass.ConstraintClauses.ToString());

            using (source.PlaceBrace())
            {
                // Emitter order sets member order in the output; fields and the constructor take
                // the same field list from metadata.
                _fieldsEmitter.EmitFields(source, allInterfaces, _metadata.Fields);
                _eventsEmitter.EmitEvents(source, classSymbol, _bodyEmitter);
                _constructorEmitter.EmitConstructor(source, allInterfaces, _metadata.Fields, proxyClassName);
                _methodsEmitter.EmitMethods(source, classSymbol, allInterfaces, _bodyEmitter);
                _propertiesEmitter.EmitProperties(source, classSymbol, allInterfaces, _bodyEmitter);
            }
            source.AppendLine("#pragma warning restore CS0414, CS0067, CS0169, CS8604, CS8603");
        }
    }

    private readonly InterceptorMetaData _metadata;
    private readonly IUsingDirectivesEmitter _usingEmitter;
    private readonly IFieldsEmitter _fieldsEmitter;
    private readonly IConstructorEmitter _constructorEmitter;
    private readonly IMethodsEmitter _methodsEmitter;
    private readonly IPropertiesEmitter _propertiesEmitter;
    private readonly IEventsEmitter _eventsEmitter;
    private readonly IProxyBodyEmitter _bodyEmitter;
}
