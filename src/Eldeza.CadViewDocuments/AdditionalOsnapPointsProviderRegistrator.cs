/*
 * Builds container registrations for every class marked with
 * AdditionalOsnapPointsProviderAttribute, so that marking a provider class is enough to register
 * it in the project lifetime scope.
 */
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.CadViewDocuments;

[CustomRegistrator]
internal sealed class AdditionalOsnapPointsProviderRegistrator : ICustomRegistrator<IProjectLifetimeTag>
{
    public IReadOnlyList<IRegistration<IProjectLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider);

        // Each marked type must be assignable to IAdditionalOsnapPointsProvider or the chain
        // throws; each valid type gets its own per-request registration.
        return typesProvider.TypesWithAttribute<AdditionalOsnapPointsProviderAttribute>()
            .ThrowIfNotAssignableTo<IAdditionalOsnapPointsProvider>()
            .Select(type => new PerRequestRegistration<IProjectLifetimeTag>(type))
            .ToList();
    }
}
