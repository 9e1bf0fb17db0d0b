/*
 * Converts a TypeDefinitionId to the list of its GUIDs and back.
 */
namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

internal sealed class DtoTypeDefinitionIdConverter : DtoConverter<TypeDefinitionId, DtoTypeDefinitionId>
{
    public override DtoTypeDefinitionId ToDto(TypeDefinitionId objInstance)
    {
        Guard.ThrowIf.Argument.IsNull(objInstance);
        return new DtoTypeDefinitionId {Guids = objInstance.ToGuids().ToList()};
    }

    public override TypeDefinitionId FromDto(DtoTypeDefinitionId dtoObject)
    {
        Guard.ThrowIf.Argument.IsNull(dtoObject);
        List<Guid> guids = dtoObject.Guids;
        // The init accessor can overwrite the empty default with null, so a DTO in that state is
        // refused.
        if (guids == null)
        {
            throw new DtoWasNotInitException(ToString() ?? string.Empty);
        }
        return new TypeDefinitionId(guids);
    }
}
