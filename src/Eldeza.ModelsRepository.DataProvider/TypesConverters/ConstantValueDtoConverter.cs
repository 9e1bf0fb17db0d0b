/*
 * Lifts an item converter to ConstantValue<TItem>. The DTO of a constant is simply the DTO of its
 * wrapped value, so the stored form carries no wrapper.
 */
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

internal sealed class ConstantValueDtoConverter<TItem, TItemDto> : DtoConverter<ConstantValue<TItem>, TItemDto>
{
    private readonly IDtoConverter<TItem, TItemDto> _originalDtoConverter;

    public ConstantValueDtoConverter(IDtoConverter<TItem, TItemDto> originalDtoConverter)
    {
        Guard.ThrowIf.Argument.IsNull(originalDtoConverter);
        _originalDtoConverter = originalDtoConverter;
    }

    public override TItemDto ToDto(ConstantValue<TItem> objInstance)
    {
        Guard.ThrowIf.Argument.IsNull(objInstance);
        return _originalDtoConverter.ToDto(objInstance.TypedValue);
    }

    public override ConstantValue<TItem> FromDto(TItemDto dtoObject)
    {
        Guard.ThrowIf.Argument.IsNull(dtoObject);
        // The wrapped converter turns the DTO into an item first, and that item is then placed in
        // a new ConstantValue.
        return new ConstantValue<TItem>(_originalDtoConverter.FromDto(dtoObject));
    }
}
