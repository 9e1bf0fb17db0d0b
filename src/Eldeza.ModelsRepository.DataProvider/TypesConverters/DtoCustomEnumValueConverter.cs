/*
 * Stores a CustomEnumValue as its string Value and rebuilds it from that string; a null argument
 * is rejected in both directions.
 */
using Eldeza.CommonValueObjects;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

internal sealed class DtoCustomEnumValueConverter : DtoConverter<CustomEnumValue, string>
{
    public override string ToDto(CustomEnumValue objInstance)
    {
        Guard.ThrowIf.Argument.IsNull(objInstance);
        return objInstance.Value;
    }

    public override CustomEnumValue FromDto(string dtoObject)
    {
        Guard.ThrowIf.Argument.IsNull(dtoObject);
        return new CustomEnumValue(dtoObject);
    }
}
