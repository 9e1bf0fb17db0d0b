/*
 * Builds a dictionary type definition whose keys are DataValueFieldId and whose values are items
 * of an existing type definition. It pairs a fixed key converter with the item definition's
 * converter, derives the id from both this generator's fixed id and the item id, and names the
 * result from the key and item names.
 */
using System;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypeDefinitions;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitionGenerators
{
    /// <inheritdoc />
    [TypeDefinitionGenerator]
    internal sealed class DictionaryDataValueFieldIdTypeDefinitionGenerator : ITypeDefinitionGenerator
    {
        /// <summary>
        /// TypeDefinitionId suffix for dictionaries keyed by data value field id
        /// </summary>
        private readonly TypeDefinitionId _baseTypeDefinitionId = new TypeDefinitionId(new Guid("CB367FA0-FAFF-4BFF-8625-68D13A890F34"));

        /// <inheritdoc />
        public ITypeDefinition CreateTypeDefinition<TItem, TItemDto>(ITypeDefinition typeDefinition)
        {
            Guard.ThrowIf.Argument.IsNull(typeDefinition, nameof(typeDefinition));

            // Throws InvalidCastException if TItem and TItemDto do not match the item definition's
            // converter.
            var converter = (IDtoConverter<TItem, TItemDto>)typeDefinition.DtoConverter;
            // Keys go through DtoDataValueFieldIdConverter and values through the item converter,
            // so both halves of each entry have their own conversion.
            var dictionaryConverter = new DtoDictionaryConverter<DataValueFieldId, DtoDataValueFieldId, TItem, TItemDto>(new DtoDataValueFieldIdConverter(), converter);
            var typeDefinitionId = _baseTypeDefinitionId.Combine(typeDefinition.TypeDefinitionId);

            // The display name comes from the localized DataValueFieldId label and the item
            // definition's localized name.
            return new GenericDictionaryTypeDefinition<DataValueFieldId, TItem>(dictionaryConverter, typeDefinitionId, Strings.DictionaryOf(Strings.DataValueFieldId, typeDefinition.LocalizedName));
        }
    }
}
