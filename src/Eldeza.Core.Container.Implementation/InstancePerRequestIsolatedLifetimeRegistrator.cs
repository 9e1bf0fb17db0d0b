/*
 * Supplies per-request registrations for InstancePerRequest types tagged with isolated lifetime
 * tags. It runs the shared base scan with IIsolatedLifetimeTag and is found through
 * CustomRegistratorAttribute.
 */
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;

namespace Eldeza.Core.Container.Implementation;

[CustomRegistrator]
internal sealed class InstancePerRequestIsolatedLifetimeRegistrator
    : InstancePerRequestRegistratorBase
    , ICustomRegistrator<IIsolatedLifetimeTag>
{
    public IReadOnlyList<IRegistration<IIsolatedLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider);

        return GetRegistrations<IIsolatedLifetimeTag>(typesProvider);
    }
}
