/*
 * Gathers the types marked with ValueTypeConverterGeneratorAttribute and turns each into a
 * per-request registration under the application lifetime tag, following the same pattern as the
 * custom function generator registrator.
 */
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.Generators;

[CustomRegistrator]
internal sealed class ValueTypeConverterGeneratorRegistrator : ICustomRegistrator<IApplicationLifetimeTag>
{
    /// <summary>
    /// The query is run to completion into a list, so if no type carries the attribute an empty
    /// list is returned, not null.
    /// </summary>
    public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
    {
        // A null provider fails before any types are queried.
        Guard.ThrowIf.Argument.IsNull(typesProvider);

        // Every type carrying the attribute must implement IValueTypeConverterGenerator, or
        // registration throws; each is registered per request.
        return typesProvider.TypesWithAttribute<ValueTypeConverterGeneratorAttribute>()
            .ThrowIfNotAssignableTo<IValueTypeConverterGenerator>()
            .Select(type => new PerRequestRegistration<IApplicationLifetimeTag>(type))
            .ToList();
    }
}
