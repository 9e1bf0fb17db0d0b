/*
 * Supplies container registrations for every class marked with
 * DefaultAttributesFamilyDataBuilderAttribute, and fails through ThrowIfNotAssignableTo when a
 * marked class does not implement IDefaultAttributesFamilyDataBuilder.
 */
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.DefaultPass
{
    /// <summary>
    /// Provides registration data for default IFC attributes builders
    /// for predefined instances families.
    /// </summary>
    [CustomRegistrator]
    sealed class DefaultAttributesFamilyDataBuilderRegistrator : ICustomRegistrator<IProjectLifetimeTag>
    {
        public IReadOnlyList<IRegistration<IProjectLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
        {
            Guard.ThrowIf.Argument.IsNull(typesProvider);

            // Each marked type becomes its own per-request registration in the project lifetime
            // scope; ToList runs the type scan and the check now, while registrations are
            // gathered.
            return typesProvider.TypesWithAttribute<DefaultAttributesFamilyDataBuilderAttribute>()
                .ThrowIfNotAssignableTo<IDefaultAttributesFamilyDataBuilder>()
                .Select(type => new PerRequestRegistration<IProjectLifetimeTag>(type))
                .ToList();
        }
    }
}
