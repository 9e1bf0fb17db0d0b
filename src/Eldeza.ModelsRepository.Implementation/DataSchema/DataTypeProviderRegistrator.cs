/*
 * Supplies the container with a ready-made ConcurrentDataTypeProvider: it asks the types provider
 * for every type marked with DataTypeAttribute, turns them into a constant list, and registers the
 * provider as a single instance. The schema classes then receive it by injection and build their
 * descriptors from that list.
 */
using System.Collections.Generic;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.CodeConventions.Attributes.DecorationAttributes;
using Prisarix.Common.CodeConventions.Attributes.DependencyInjectionAttributes;
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Objects;
using Prisarix.Common;
using Prisarix.Collections.WriteProtected.Constant.List;
using DataTypeAttribute = Eldeza.ModelsRepository.Objects.DataTypeAttribute;

namespace Eldeza.ModelsRepository.Implementation.DataSchema
{
    [CustomRegistrator]
    [RegisteredAsAspect]
    [ConstructedByDI]
    [GeneratedSourceCode]
    [SkipFromTestCodeCoverage]
    internal sealed class DataTypeProviderRegistrator
        : ICustomRegistrator<IApplicationLifetimeTag>
    {
        public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
        {
            Guard.ThrowIf.Argument.IsNull(typesProvider, nameof(typesProvider));
            // ToConstantList gives the initialized list that the provider's constructor checks
            // for.
            var types = typesProvider.TypesWithAttribute<DataTypeAttribute>().ToConstantList();
            var value = new ConcurrentDataTypeProvider(types);
            // One registration is returned, holding the built instance rather than a type to
            // construct.
            return new IRegistration<IApplicationLifetimeTag>[]
            {
                new InstanceRegistration<IApplicationLifetimeTag>(value)
            };
        }
    }
}
