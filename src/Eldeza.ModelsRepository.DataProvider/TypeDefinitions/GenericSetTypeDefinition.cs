/*
 * Describes a field type whose values are read-only sets of T, with the same non-null rules for
 * converter, id and name as the list definition. CreateField returns a new DataSetField<T> on each
 * call.
 */
using Eldeza.Localization;
using Eldeza.ModelsRepository.DataProvider.Fields;
using System;
using System.Collections.Generic;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    internal sealed class GenericSetTypeDefinition<T> : IGenericSetTypeDefinition<T>
    {
        public GenericSetTypeDefinition(IDtoConverter converter, TypeDefinitionId typeDefinitionId,
            string localizedName, bool canUseInCustomFamilies)
        {
            Guard.ThrowIf.Argument.IsNull(localizedName, nameof(localizedName));
            Guard.ThrowIf.Argument.IsNull(typeDefinitionId, nameof(typeDefinitionId));
            Guard.ThrowIf.Argument.IsNull(converter, nameof(converter));

            this.DtoConverter = converter;
            this.TypeDefinitionId = typeDefinitionId;
            this.LocalizedName = localizedName;
            this.CanUseInCustomFamilies = canUseInCustomFamilies;
        }

        /// <summary>
        /// The value type is reported as IReadOnlySet&lt;T&gt;, while the custom-families flag
        /// comes from the constructor argument.
        /// </summary>
        public Type ValueType => typeof(IReadOnlySet<T>);

        public string LocalizedName { get; }

        public IDtoConverter DtoConverter { get; }

        public TypeDefinitionId TypeDefinitionId { get; }

        public bool CanUseInCustomFamilies { get; }

        public IDataField CreateField()
        {
            return new DataSetField<T>();
        }
    }
}
