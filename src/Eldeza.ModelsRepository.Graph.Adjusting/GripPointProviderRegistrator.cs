/*
 * Registers every type marked with GripPointProviderAttribute as a per-request service in the
 * project lifetime scope.
 */
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using System.Collections.Generic;
using System.Linq;

using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Graph.Adjusting;

[CustomRegistrator]
internal sealed class GripPointProviderRegistrator : ICustomRegistrator<IProjectLifetimeTag>
{
    public IReadOnlyList<Eldeza.Container.IRegistration<IProjectLifetimeTag>> GetRegistrations(Core.Container.IEldezaTypesProvider typesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider, nameof(typesProvider));

        // A marked type that doesn't implement IGripPointProvider makes the scan throw rather than
        // being skipped. ToList materializes the registrations.
        return typesProvider
            .TypesWithAttribute<GripPointProviderAttribute>()
            .ThrowIfNotAssignableTo<IGripPointProvider>()
            .Select(type => new PerRequestRegistration<IProjectLifetimeTag>(type))
            .ToList();
    }
}
