/*
 * Stamp marker assignments are turned into their stored form and back. The owner enum travels as
 * the int given by a shared enum-to-int mapping, and the field id is wrapped in its DTO type.
 */
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.BasicData.Documentation;

/// <summary>
/// Converts a stamp marker assignment to and from its stored form.
/// </summary>
internal sealed class DtoStampMarkerAssignmentConverter
    : DtoConverter<StampMarkerAssignment, DtoStampMarkerAssignment>
{
    /// <summary>
    /// One mapping serves both directions, so ToDto and FromDto agree on each owner's int.
    /// </summary>
    private static readonly EnumToIntMapping<StampMarkerOwner> OwnerMapping = new();

    public override DtoStampMarkerAssignment ToDto(StampMarkerAssignment assignment)
    {
        ThrowIf.Argument.IsNull(assignment);

        return new()
        {
            MarkerNumber = assignment.MarkerNumber,
            Owner = OwnerMapping.IntValues[assignment.Owner],
            FieldId = new(assignment.FieldId),
        };
    }

    public override StampMarkerAssignment FromDto(DtoStampMarkerAssignment dtoObject)
    {
        ThrowIf.Argument.IsNull(dtoObject);

        // A stored assignment without a field id cannot be rebuilt, so reading stops with an
        // exception that names the missing DTO property.
        if (dtoObject.FieldId == null)
        {
            throw new DtoWasNotInitException($"{nameof(DtoStampMarkerAssignment)}.{nameof(DtoStampMarkerAssignment.FieldId)}");
        }

        return new(dtoObject.MarkerNumber, OwnerMapping.EnumValues[dtoObject.Owner], dtoObject.FieldId.ToDataValueFieldId());
    }
}
