/*
 * Maps Vector3 to its three-component DTO and back. Only FromDto guards its argument against null.
 */
using Vector3 = Prisarix.Common.ValueObjects.Common.Vector3;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

internal sealed class DtoVector3Converter : DtoConverter<Vector3, DtoVector3>
{
    public override DtoVector3 ToDto(Vector3 objInstance) => new(objInstance);

    public override Vector3 FromDto(DtoVector3 dtoObject)
    {
        Guard.ThrowIf.Argument.IsNull(dtoObject);
        return dtoObject.ToVector3();
    }
}
