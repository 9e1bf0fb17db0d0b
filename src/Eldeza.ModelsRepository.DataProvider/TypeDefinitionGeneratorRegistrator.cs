/*
 * Container registrator that finds every type marked with TypeDefinitionGeneratorAttribute, runs
 * the ITypeDefinitionGenerator assignability check on them, and registers each one per request
 * under the application lifetime tag.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelsRepository.DataProvider;

[CustomRegistrator]
internal sealed class TypeDefinitionGeneratorRegistrator : ICustomRegistrator<IApplicationLifetimeTag>
{
    public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider);
        // ToList runs the query now, so the registrations are built once per call and are not
        // rebuilt on each enumeration.
        return typesProvider
            .TypesWithAttribute<TypeDefinitionGeneratorAttribute>()
            .ThrowIfNotAssignableTo<ITypeDefinitionGenerator>()
            .Select(type => new PerRequestRegistration<IApplicationLifetimeTag>(type))
            .ToList();
    }
}
