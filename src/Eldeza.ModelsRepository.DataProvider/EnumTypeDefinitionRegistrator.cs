/*
 * Registers one EnumTypeDefinition<T> with the container for each type that carries
 * DataEnumAttribute. Each registration closes the generic type over the found type and is made per
 * request under the application lifetime tag. The returned list is empty when no type carries the
 * attribute.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider.TypeDefinitions;

namespace Eldeza.ModelsRepository.DataProvider
{
    [CustomRegistrator]
    internal sealed class EnumTypeDefinitionRegistrator : ICustomRegistrator<IApplicationLifetimeTag>
    {
        public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
        {
            Guard.ThrowIf.Argument.IsNull(typesProvider, nameof(typesProvider));

            var dtoConverters = new List<IRegistration<IApplicationLifetimeTag>>();

            foreach (var dataEnumType in typesProvider.TypesWithAttribute<DataEnum.DataEnumAttribute>())
            {
                // For example, a marked enum type E is registered as EnumTypeDefinition<E>.
                var dtoConverterRegistration = new PerRequestRegistration<IApplicationLifetimeTag>(
                    typeof(EnumTypeDefinition<>).MakeGenericType(dataEnumType));

                dtoConverters.Add(dtoConverterRegistration);
            }

            return dtoConverters;
        }
    }
}
