/*
 * Supplies singleton registrations for InstancePerMatchingLifetimeScope types tagged with isolated
 * lifetime tags, by running the shared base scan with IIsolatedLifetimeTag.
 * CustomRegistratorCollector finds this class through its attribute.
 */
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.Core.Container.Implementation;

[CustomRegistrator]
internal sealed class InstancePerMatchingIsolatedLifetimeScopeRegistrator
    : InstancePerMatchingLifetimeScopeRegistratorBase
    , ICustomRegistrator<IIsolatedLifetimeTag>
{
    public IReadOnlyList<IRegistration<IIsolatedLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider);

        return GetRegistrations<IIsolatedLifetimeTag>(typesProvider);
    }
}
