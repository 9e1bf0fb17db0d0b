/*
 * Collects every type that carries ValueTypeConverterAttribute and passes it through
 * ThrowIfNotAssignableTo<IValueTypeConverter>. Each type is registered per request under the
 * application lifetime tag. ToList runs the whole chain during GetRegistrations.
 */
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ExpressionEvaluator.Implementation;

[CustomRegistrator]
internal sealed class ValueTypeConverterRegistrator : ICustomRegistrator<IApplicationLifetimeTag>
{
    public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider, nameof(typesProvider));

        return typesProvider.TypesWithAttribute<ValueTypeConverterAttribute>().ThrowIfNotAssignableTo<IValueTypeConverter>()
            .Select(type => new PerRequestRegistration<IApplicationLifetimeTag>(type)).ToList();
    }
}
