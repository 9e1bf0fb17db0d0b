/*
 * Stores a DelegateValue<TItem> as the DtoInstanceFieldId of its value source rather than as a
 * value; reading it back builds a new DelegateValue around that source.
 */
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

internal sealed class DelegateValueDtoConverter<TItem> : DtoConverter<DelegateValue<TItem>, DtoInstanceFieldId>
{
    public override DtoInstanceFieldId ToDto(DelegateValue<TItem> objInstance)
    {
        Guard.ThrowIf.Argument.IsNull(objInstance);
        return objInstance.ValueSource.ToDto();
    }

    public override DelegateValue<TItem> FromDto(DtoInstanceFieldId dtoObject)
    {
        Guard.ThrowIf.Argument.IsNull(dtoObject);
        return new DelegateValue<TItem>(dtoObject.FromDto());
    }
}
