/*
 * Builds a list type definition over an existing item type definition. Each element is converted
 * with the item definition's converter, and the id is combined from this generator's fixed id and
 * the item id.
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
    internal sealed class ListTypeDefinitionGenerator : ITypeDefinitionGenerator
    {
        /// <summary>
        /// TypeDefinitionId suffix for lists
        /// </summary>
        private readonly TypeDefinitionId _baseTypeDefinitionId = new TypeDefinitionId(new Guid("D32BD552-B687-4AE7-B645-57BFF81FCD74"));

        /// <inheritdoc />
        public ITypeDefinition CreateTypeDefinition<TItem, TItemDto>(ITypeDefinition typeDefinition)
        {
            Guard.ThrowIf.Argument.IsNull(typeDefinition, nameof(typeDefinition));

            // The cast throws InvalidCastException if TItem and TItemDto do not match the item
            // definition's converter.
            var listConverter = new DtoListConverter<TItem, TItemDto>((IDtoConverter<TItem, TItemDto>)typeDefinition.DtoConverter);
            var typeDefinitionId = _baseTypeDefinitionId.Combine(typeDefinition.TypeDefinitionId);

            // The list takes its CanUseInCustomFamilies flag from the item definition, so a list
            // of an item type that is not allowed in custom families is not allowed either.
            return new GenericListTypeDefinition<TItem>(listConverter, typeDefinitionId, Strings.ListOf(typeDefinition.LocalizedName), typeDefinition.CanUseInCustomFamilies);
        }
    }
}
