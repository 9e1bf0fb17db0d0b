/*
 * Registers every type that carries the converter marker attribute as a per-request registration
 * under the application lifetime tag. Each call to GetRegistrations builds a new list from the
 * types provider.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

[CustomRegistrator]
internal sealed class SerializedAsDifferentTypeFamilyFacadePropertyConvertersRegistrator
    : ICustomRegistrator<IApplicationLifetimeTag>
{
    public IReadOnlyList<Eldeza.Container.IRegistration<IApplicationLifetimeTag>> GetRegistrations(
        IEldezaTypesProvider typesProvider)
    {
        ThrowIf.Argument.IsNull(typesProvider, nameof(typesProvider));

        return typesProvider
            .TypesWithAttribute<SerializedAsDifferentTypeFamilyFacadePropertyConverterAttribute>()
            .Select(type => new PerRequestRegistration<IApplicationLifetimeTag>(type))
            .ToList();
    }
}
