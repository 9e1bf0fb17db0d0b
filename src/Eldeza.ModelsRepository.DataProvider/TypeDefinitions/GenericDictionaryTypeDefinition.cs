/*
 * Describes a field type whose values are read-only dictionaries from TKey to TValue. The
 * converter, id and localized name must all be non-null. CreateField returns a new
 * DataDictionaryField on each call, and the type is always allowed in custom families.
 */
using System;
using System.Collections.Generic;
using Eldeza.Localization;
using Eldeza.ModelsRepository.DataProvider.Fields;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    internal sealed class GenericDictionaryTypeDefinition<TKey, TValue> : ITypeDefinition
    {
        public GenericDictionaryTypeDefinition(IDtoConverter converter, TypeDefinitionId typeDefinitionId,
            string localizedName)
        {
            Guard.ThrowIf.Argument.IsNull(localizedName, nameof(localizedName));
            Guard.ThrowIf.Argument.IsNull(typeDefinitionId, nameof(typeDefinitionId));
            Guard.ThrowIf.Argument.IsNull(converter, nameof(converter));

            this.DtoConverter = converter;
            this.TypeDefinitionId = typeDefinitionId;
            this.LocalizedName = localizedName;
        }

        /// <summary>
        /// The reported value type is the read-only dictionary interface, not a concrete dictionary
        /// class.
        /// </summary>
        public Type ValueType => typeof(IReadOnlyDictionary<TKey, TValue>);

        public string LocalizedName { get; }

        public IDtoConverter DtoConverter { get; }

        public TypeDefinitionId TypeDefinitionId { get; }

        public bool CanUseInCustomFamilies => true;

        public IDataField CreateField()
        {
            return new DataDictionaryField<TKey, TValue>();
        }
    }
}
