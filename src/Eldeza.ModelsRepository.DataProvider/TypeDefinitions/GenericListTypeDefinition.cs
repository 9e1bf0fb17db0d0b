/*
 * Describes a field type whose values are read-only lists of T. The converter, id and localized
 * name must be non-null, and whether the type may be used in custom families is set for each
 * instance. Each CreateField call returns a new DataListField<T>.
 */
using System;
using System.Collections.Generic;
using Eldeza.Localization;
using Eldeza.ModelsRepository.DataProvider.Fields;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    internal sealed class GenericListTypeDefinition<T> : IGenericListTypeDefinition<T>
    {
        public GenericListTypeDefinition(IDtoConverter converter, TypeDefinitionId typeDefinitionId,
            string localizedName, bool canUseInCustomFamilies)
        {
            Guard.ThrowIf.Argument.IsNull(localizedName, nameof(localizedName));
            Guard.ThrowIf.Argument.IsNull(typeDefinitionId, nameof(typeDefinitionId));
            Guard.ThrowIf.Argument.IsNull(converter, nameof(converter));

            this.DtoConverter = converter;
            this.TypeDefinitionId = typeDefinitionId;
            this.LocalizedName = localizedName;
            // The dictionary and single-value definitions always return true for this flag; here
            // it comes from the caller.
            this.CanUseInCustomFamilies = canUseInCustomFamilies;
        }

        public Type ValueType => typeof(IReadOnlyList<T>);

        public string LocalizedName { get; }

        public IDtoConverter DtoConverter { get; }

        public TypeDefinitionId TypeDefinitionId { get; }

        public bool CanUseInCustomFamilies { get; }

        public IDataField CreateField()
        {
            return new DataListField<T>();
        }
    }
}
