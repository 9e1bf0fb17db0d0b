/*
 * Finds every type marked with SpecificIfcPropertySubSetterAttribute and registers each one per
 * request in the project lifetime scope. Marking a class with the attribute is therefore enough to
 * add it to the set of sub-setters.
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
/// Represents a <see cref="ICustomRegistrator{TTag}"/> for all <see cref="ISpecificIfcPropertySubSetter"/> implementations.
/// </summary>
[CustomRegistrator]
internal sealed class SpecificIfcPropertySubSetterRegistrator : ICustomRegistrator<IProjectLifetimeTag>
{
    /// <inheritdoc />
    public IReadOnlyList<IRegistration<IProjectLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider);
        // Types that do not implement ISpecificIfcPropertySubSetter go through
        // ThrowIfNotAssignableTo before any registration is built. ToList materializes the query
        // so the registrations are created once.
        return typesProvider.TypesWithAttribute<SpecificIfcPropertySubSetterAttribute>()
            .ThrowIfNotAssignableTo<ISpecificIfcPropertySubSetter>()
            .Select(type => new PerRequestRegistration<IProjectLifetimeTag>(type))
            .ToList();
    }
}
