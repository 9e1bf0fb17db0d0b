/*
 * Copies an IFC LongName value into a space's RoomDto name. The RoomPropertySubSetter base calls
 * it only for space classes whose builder already has a Room, and then stores the result.
 */
using Eldeza.GraphicPrimitives.DTO;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass.ExportPropertyBuilders;

/// <summary>
/// Represents a <see cref="ISpecificIfcPropertySubSetter"/> for the room name.
/// </summary>
[SpecificIfcPropertySubSetter]
internal sealed class RoomNamePropertySubSetter : RoomPropertySubSetter
{
    /// <inheritdoc />
    public override IfcPropertyName PropertyName => IfcStandardNames.LongName;

    /// <inheritdoc />
    protected override RoomDto SetProperty(RoomDto roomDto, object value)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(roomDto);

        // A non-string value becomes null here and is rejected by the variable guard.
        var name = value as string;
        Guard.ThrowIf.Variable.IsNull(name);

        // With returns a new RoomDto with only the name changed.
        return roomDto.With(name: name);
    }
}
