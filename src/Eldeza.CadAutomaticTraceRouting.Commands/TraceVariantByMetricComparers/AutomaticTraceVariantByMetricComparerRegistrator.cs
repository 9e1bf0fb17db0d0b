/*
 * Gives the container one singleton registration, in the project lifetime scope, for every type
 * the types provider reports as marked with AutomaticTraceVariantByMetricComparerAttribute.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.Guard;

namespace Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantByMetricComparers;

[CustomRegistrator]
internal sealed class AutomaticTraceVariantByMetricComparerRegistrator :
    ICustomRegistrator<IProjectLifetimeTag>
{
    public IReadOnlyList<IRegistration<IProjectLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
    {
        ThrowIf.Argument.IsNull(typesProvider);

        // Marked types pass through ThrowIfNotAssignableTo before mapping, and ToList materializes
        // the result, so having no marked types yields an empty list.
        return typesProvider.TypesWithAttribute<AutomaticTraceVariantByMetricComparerAttribute>()
            .ThrowIfNotAssignableTo<IConcurrentAutomaticTraceVariantByMetricComparer>()
            .Select(type => new SingletonRegistration<IProjectLifetimeTag>(type))
            .ToList();
    }
}
