/*
 * Unwraps an IfcGuid to its Guid value for storage and wraps a stored Guid back into an IfcGuid.
 */
namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

internal sealed class DtoIfcGuidConverter
    : DtoConverter<IfcGuid, Guid>
{
    public override Guid ToDto(IfcGuid ifcGuid)
    {
        return ifcGuid.Value;
    }

    public override IfcGuid FromDto(Guid dtoObject)
    {
        return new (dtoObject);
    }
}
