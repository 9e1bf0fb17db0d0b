/*
 * Builds a set type definition from an item type definition by wrapping the item's DTO converter
 * in a set converter and deriving the set's id and localized name from the item's.
 */
using Prisarix.Common.Guard;
using Eldeza.DataEnum;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypeDefinitions;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitionGenerators;

[TypeDefinitionGenerator]
internal sealed class SetTypeDefinitionGenerator : ITypeDefinitionGenerator
{
    /// <summary>
    /// This fixed base id is combined with each item id, so every item type yields its own set id.
    /// </summary>
    private readonly TypeDefinitionId _baseTypeDefinitionId = new(new Guid("60ACBE24-2BE6-480D-82AE-220189895A13"));

	public ITypeDefinition CreateTypeDefinition<TItem, TItemDto>(ITypeDefinition typeDefinition)
    {
	    ThrowIf.Argument.IsNull(typeDefinition);

        // The explicit cast throws if the item's converter does not implement IDtoConverter for
        // TItem and TItemDto.
        var dtoConverter = new DtoSetConverter<TItem, TItemDto>((IDtoConverter<TItem, TItemDto>)typeDefinition.DtoConverter);
        return new GenericSetTypeDefinition<TItem>(dtoConverter, _baseTypeDefinitionId.Combine(typeDefinition.TypeDefinitionId), Strings.SetOf(typeDefinition.LocalizedName), canUseInCustomFamilies: false);
    }
}
