/*
 * Scans the types provider for types marked with MenuCommandBuilderAttribute and checks them
 * against ICommandBuilder. Each resulting type becomes a per-request registration for the project
 * lifetime scope.
 */
namespace Eldeza.CadContextMenu
{
    using System.Collections.Generic;
    using System.Linq;
    using Attributes;
    using Core.Container;
    using Core.Container.Attributes;
    using Core.Container.LifetimeScopes;
    using Container;
    using Container.Registration;

    [CustomRegistrator]
    public sealed class MenuCommandBuilderRegistrator : ICustomRegistrator<IProjectLifetimeTag>
    {
        public IReadOnlyList<IRegistration<IProjectLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
        {
            // The provider is checked up front, before any type scan starts.
            Guard.ThrowIf.Argument.IsNull(typesProvider);

            // ToList forces the scan, the assignability check and the projection to run now, so
            // any failure surfaces from GetRegistrations itself. One registration is produced per
            // type found, in the provider's order.
            return typesProvider
                   .TypesWithAttribute<MenuCommandBuilderAttribute>()
                   .ThrowIfNotAssignableTo<ICommandBuilder>()
                   .Select(type => new PerRequestRegistration<IProjectLifetimeTag>(type))
                   .ToList();
        }
    }
}
