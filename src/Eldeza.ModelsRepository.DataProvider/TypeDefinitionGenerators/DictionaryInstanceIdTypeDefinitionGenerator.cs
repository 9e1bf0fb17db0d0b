/*
 * Builds a dictionary type definition keyed by InstanceId whose values are items of an existing
 * type definition. A fixed InstanceId converter handles the keys and the item definition's
 * converter handles the values. The id is combined from this generator's fixed id and the item id,
 * and the name from the key label and the item name.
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
    internal sealed class DictionaryInstanceIdTypeDefinitionGenerator : ITypeDefinitionGenerator
    {
        /// <summary>
        /// TypeDefinitionId suffix for dictionaries keyed by instance id
        /// </summary>
        private readonly TypeDefinitionId _baseTypeDefinitionId = new TypeDefinitionId(new Guid("E8001035-7480-4980-B6E9-7EF4199B7DD0"));

        /// <inheritdoc />
        public ITypeDefinition CreateTypeDefinition<TItem, TItemDto>(ITypeDefinition typeDefinition)
        {
            Guard.ThrowIf.Argument.IsNull(typeDefinition, nameof(typeDefinition));

            // Throws InvalidCastException unless TItem and TItemDto match the item definition's
            // converter.
            var converter = (IDtoConverter<TItem, TItemDto>)typeDefinition.DtoConverter;
            // Entry keys pass through DtoInstanceIdConverter, and entry values pass through the
            // item converter.
            var dictionaryConverter = new DtoDictionaryConverter<InstanceId, DtoInstanceId, TItem, TItemDto>(new DtoInstanceIdConverter(), converter);
            var typeDefinitionId = _baseTypeDefinitionId.Combine(typeDefinition.TypeDefinitionId);

            return new GenericDictionaryTypeDefinition<InstanceId, TItem>(dictionaryConverter, typeDefinitionId, Strings.DictionaryOf(Strings.InstanceId, typeDefinition.LocalizedName));
        }
    }
}
