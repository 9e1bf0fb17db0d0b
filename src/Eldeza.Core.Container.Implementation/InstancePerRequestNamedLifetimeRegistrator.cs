/*
 * Supplies per-request registrations for InstancePerRequest types tagged with named lifetime tags.
 * It runs the shared base scan with INamedLifetimeTag and is found through its attribute.
 */
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;

namespace Eldeza.Core.Container.Implementation;

[CustomRegistrator]
internal sealed class InstancePerRequestNamedLifetimeRegistrator
    : InstancePerRequestRegistratorBase
    , ICustomRegistrator<INamedLifetimeTag>
{
    public IReadOnlyList<IRegistration<INamedLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider);

        return GetRegistrations<INamedLifetimeTag>(typesProvider);
    }
}
