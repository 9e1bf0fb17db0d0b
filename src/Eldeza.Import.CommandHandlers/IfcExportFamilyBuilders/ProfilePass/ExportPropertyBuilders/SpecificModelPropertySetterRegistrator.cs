/*
 * Finds every type marked with SpecificModelPropertySetterAttribute, checks it against
 * ISpecificModelPropertySetter, and registers it per request in the project lifetime scope.
 * Subclasses such as the level and system setters therefore need only the attribute to be picked
 * up.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass.ExportPropertyBuilders;

/// <summary>
/// Represents a <see cref="ICustomRegistrator{TTag}"/> for all <see cref="ISpecificModelPropertySetter"/> implementations.
/// </summary>
[CustomRegistrator]
internal sealed class SpecificModelPropertySetterRegistrator : ICustomRegistrator<IProjectLifetimeTag>
{
    /// <inheritdoc />
    public IReadOnlyList<IRegistration<IProjectLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider);
        // Each marked type gets its own PerRequestRegistration, and the list is materialized with
        // ToList.
        return typesProvider.TypesWithAttribute<SpecificModelPropertySetterAttribute>()
            .ThrowIfNotAssignableTo<ISpecificModelPropertySetter>()
            .Select(type => new PerRequestRegistration<IProjectLifetimeTag>(type))
            .ToList();
    }
}
