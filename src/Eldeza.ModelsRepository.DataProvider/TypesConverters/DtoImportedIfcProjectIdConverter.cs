/*
 * Stores an ImportedIfcProjectId as the Guid inside its IfcGuid, unwrapping two levels; FromDto
 * wraps the Guid in an IfcGuid and then in an ImportedIfcProjectId.
 */
namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

internal sealed class DtoImportedIfcProjectIdConverter
    : DtoConverter<ImportedIfcProjectId, Guid>
{
    public override Guid ToDto(ImportedIfcProjectId importedIfcProjectId)
    {
        var ifcGuid = importedIfcProjectId.Value;
        return ifcGuid.Value;
    }

    public override ImportedIfcProjectId FromDto(Guid dtoObject)
    {
        return new (new IfcGuid(dtoObject));
    }
}
