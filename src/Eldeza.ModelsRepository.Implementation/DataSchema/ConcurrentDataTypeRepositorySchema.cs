/*
 * Binds the generic concurrent schema to DataTypeAttribute, so one schema is built per matching
 * application lifetime scope from the injected provider; all descriptor building and lookups
 * happen in the base class.
 */
using Prisarix.Common.CodeConventions.Attributes.DependencyInjectionAttributes;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common;
using Objects = Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.Implementation.DataSchema
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    [RegisteredAsAspect]
    [ConstructedByDI]
    internal sealed class ConcurrentDataTypeRepositorySchema
        : ConcurrentRepositoryDataSchema<Objects.DataTypeAttribute>
    {
        public ConcurrentDataTypeRepositorySchema(
            IConcurrentDataTypeProvider<Objects.DataTypeAttribute> dataTypeProvider)
            : base(dataTypeProvider)
        {
            // The base constructor runs first and makes the same null check on this argument.
            Guard.ThrowIf.Argument.IsNull(dataTypeProvider, nameof(dataTypeProvider));
        }
    }
}
