/*
 * Registers every type marked with TraceGraphicSymbolFamilyGripProviderAttribute as a per-request
 * service in the project lifetime scope.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Graph.Adjusting;

[CustomRegistrator]
internal sealed class TraceGraphicSymbolFamilyGripProviderRegistrator : ICustomRegistrator<IProjectLifetimeTag>
{
    public IReadOnlyList<Eldeza.Container.IRegistration<IProjectLifetimeTag>> GetRegistrations(Core.Container.IEldezaTypesProvider typesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider, nameof(typesProvider));

        // Each marked type must implement ITraceGraphicSymbolFamilyGripProvider, or the scan
        // throws. This scan is separate from the IGripPointProvider scan, so a type is picked up
        // here only if it carries this attribute.
        return typesProvider
            .TypesWithAttribute<TraceGraphicSymbolFamilyGripProviderAttribute>()
            .ThrowIfNotAssignableTo<ITraceGraphicSymbolFamilyGripProvider>()
            .Select(type => new PerRequestRegistration<IProjectLifetimeTag>(type))
            .ToList();
    }
}
