/*
 * Collects every type that carries CustomFunctionAttribute and passes it through
 * ThrowIfNotAssignableTo<ICustomFunction>. Each type is registered per request under the
 * application lifetime tag. ToList runs the whole chain during GetRegistrations.
 */
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Container;
using Eldeza.Container.Registration;

namespace Eldeza.ExpressionEvaluator.Implementation;

[CustomRegistrator]
internal sealed class CustomFunctionRegistrator : ICustomRegistrator<IApplicationLifetimeTag>
{
    public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider, nameof(typesProvider));

       return typesProvider.TypesWithAttribute<CustomFunctionAttribute>().ThrowIfNotAssignableTo<ICustomFunction>()
            .Select(type => new PerRequestRegistration<IApplicationLifetimeTag>(type)).ToList();
    }
}
