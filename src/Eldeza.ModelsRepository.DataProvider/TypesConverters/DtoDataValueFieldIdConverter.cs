/*
 * Converts a DataValueFieldId to its DTO and back, rejecting null in both directions; the DTO's
 * constructor and its ToDataValueFieldId method do the field mapping.
 */
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

internal sealed class DtoDataValueFieldIdConverter
    : DtoConverter<DataValueFieldId, DtoDataValueFieldId>
{
    public override DtoDataValueFieldId ToDto(DataValueFieldId objInstance)
    {
        ThrowIf.Argument.IsNull(objInstance);

        return new(objInstance);
    }

    public override DataValueFieldId FromDto(DtoDataValueFieldId dtoObject)
    {
        ThrowIf.Argument.IsNull(dtoObject);

        return dtoObject.ToDataValueFieldId();
    }
}
