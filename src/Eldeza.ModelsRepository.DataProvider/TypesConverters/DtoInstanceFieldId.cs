/*
 * Serializes an InstanceFieldId as an instance id DTO plus a field id DTO, and restores it by
 * wrapping the restored untyped InstanceId in a FamilyId.
 */
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

[Serializable]
public sealed class DtoInstanceFieldId
{
    public DtoInstanceId?        InstanceId { get; init; }
    public DtoDataValueFieldId? FieldId    { get; init; }
}

internal static class DtoInstanceFieldIdExtensions
{
    public static DtoInstanceFieldId ToDto(this InstanceFieldId id)
        => new ()
        {
            InstanceId = id.FamilyId.AsUntyped().ToDto(),
            FieldId    = new DtoDataValueFieldId(id.DataFieldId),
        };

    public static InstanceFieldId FromDto(this DtoInstanceFieldId dto)
    {
        ThrowIf.Argument.IsNull(dto);

        // Both members are nullable init properties, so a DTO deserialized without either one is
        // rejected with the missing member's name before anything is converted.
        if (dto.InstanceId == null)
        {
            throw new DtoWasNotInitException($"{nameof(DtoInstanceFieldId)}.{nameof(DtoInstanceFieldId.InstanceId)}");
        }

        if (dto.FieldId == null)
        {
            throw new DtoWasNotInitException($"{nameof(DtoInstanceFieldId)}.{nameof(DtoInstanceFieldId.FieldId)}");
        }

        var wrongInstanceId = dto.InstanceId.FromDto();
        return new (new FamilyId(wrongInstanceId), dto.FieldId.ToDataValueFieldId());
    }
}
