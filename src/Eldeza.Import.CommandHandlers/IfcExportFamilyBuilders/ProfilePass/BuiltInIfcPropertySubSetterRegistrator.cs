/*
 * Collects every class marked with BuiltInIfcPropertySubSetterAttribute, throws through
 * ThrowIfNotAssignableTo if one does not implement IBuiltInIfcPropertySubSetter, and registers
 * each as a per-request service in the project lifetime scope.
 */
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass
{
    /// <summary>
    /// Provides registration data for IFC built-in property setters.
    /// </summary>
    [CustomRegistrator]
    sealed class BuiltInIfcPropertySubSetterRegistrator : ICustomRegistrator<IProjectLifetimeTag>
    {
        public IReadOnlyList<IRegistration<IProjectLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
        {
            Guard.ThrowIf.Argument.IsNull(typesProvider);

            // ToList forces the scan and check to run now, while registrations are gathered.
            return typesProvider.TypesWithAttribute<BuiltInIfcPropertySubSetterAttribute>()
                .ThrowIfNotAssignableTo<IBuiltInIfcPropertySubSetter>()
                .Select(type => new PerRequestRegistration<IProjectLifetimeTag>(type))
                .ToList();
        }
    }
}
