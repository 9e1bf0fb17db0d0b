/*
 * Container registrator that collects each type marked with TypeDefinitionAttribute and checks it
 * against ITypeDefinition. It registers each type per request under the application lifetime tag,
 * in the same way as TypeDefinitionGeneratorRegistrator.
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
internal sealed class TypeDefinitionRegistrator : ICustomRegistrator<IApplicationLifetimeTag>
{
    public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider);
        // The list is built eagerly here, once per call.
        return typesProvider
            .TypesWithAttribute<TypeDefinitionAttribute>()
            .ThrowIfNotAssignableTo<ITypeDefinition>()
            .Select(type => new PerRequestRegistration<IApplicationLifetimeTag>(type))
            .ToList();
    }
}
