/*
 * Copies an IFC Name value into a space's RoomDto number. It runs through RoomPropertySubSetter,
 * which filters to spaces with an existing Room and stores the returned DTO.
 */
using Eldeza.GraphicPrimitives.DTO;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass.ExportPropertyBuilders;

/// <summary>
/// Represents a <see cref="ISpecificIfcPropertySubSetter"/> for the room number.
/// </summary>
[SpecificIfcPropertySubSetter]
internal sealed class RoomNumberPropertySubSetter : RoomPropertySubSetter
{
    /// <inheritdoc />
    public override IfcPropertyName PropertyName => IfcStandardNames.Name;

    /// <inheritdoc />
    protected override RoomDto SetProperty(RoomDto roomDto, object value)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(roomDto);

        // Using "as" turns a non-string value into null, which the next guard rejects.
        var number = value as string;
        Guard.ThrowIf.Variable.IsNull(number);

        // The number is passed as With's first positional argument rather than by name.
        return roomDto.With(number);
    }
}
