/*
 * Maps an enum to an int and back through lookups in an EnumToIntMapping rather than by casting,
 * so only values present in that mapping convert.
 */
using Eldeza.ModelsRepository.DataProvider.Exceptions;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

public sealed class DtoEnumConverter<TEnumType> : DtoConverter<TEnumType, int>
    where TEnumType : struct, Enum
{
    /// <summary>
    /// Built per converter; IntValues is keyed by enum value and EnumValues by int.
    /// </summary>
    private readonly EnumToIntMapping<TEnumType> _enumToIntMapping = new ();

    public override int ToDto(TEnumType enumValue)
    {
        if (!_enumToIntMapping.IntValues.TryGetValue(enumValue, out var dtoValue))
        {
            // An enum value missing from the table, such as an undefined value cast from an int,
            // ends here instead of being stored.
            throw new IncompatibleDataEnumException($"Value for {enumValue} of type {typeof(TEnumType)} not found");
        }

        return dtoValue;
    }

    public override TEnumType FromDto(int dtoObject)
    {
        if (!_enumToIntMapping.EnumValues.TryGetValue(dtoObject, out var result))
        {
            throw new IncompatibleDataEnumException($"EnumValue of type {typeof(TEnumType)} for {dtoObject} not found");
        }

        return result;
    }
}
