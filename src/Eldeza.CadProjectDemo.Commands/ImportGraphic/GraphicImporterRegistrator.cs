/*
 * Builds registrations for the project lifetime scope from every type marked with
 * GraphicImporterAttribute, after checking that each type is assignable to IGraphicImporter. Each
 * matching type becomes a per-request registration.
 */
#nullable enable

using Eldeza.Container;
using System.Collections.Generic;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Container.Registration;
using LifetimeScopes = Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.CadProjectDemo.Commands.ImportGraphic;

[CustomRegistrator]
internal sealed class GraphicImporterRegistrator : ICustomRegistrator<LifetimeScopes.IProjectLifetimeTag>
{
    public IReadOnlyList<IRegistration<LifetimeScopes.IProjectLifetimeTag>> GetRegistrations(
        IEldezaTypesProvider typesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider);
        // The assignability check runs on the whole set before any registration is created, and
        // ToList materializes the result.
        return typesProvider.TypesWithAttribute<GraphicImporterAttribute>()
            .ThrowIfNotAssignableTo<IGraphicImporter>()
            .Select(t => new PerRequestRegistration<LifetimeScopes.IProjectLifetimeTag>(t)).ToList();
    }
}
