/*
 * Copies an IFC Name value into a building storey's LevelDto label. The LevelPropertySubSetter
 * base calls it only for building-storey classes whose builder already has a Level, and then
 * stores the result.
 */
using Eldeza.GraphicPrimitives.DTO;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass.ExportPropertyBuilders;

/// <summary>
/// Represents a <see cref="ISpecificIfcPropertySubSetter"/> for the level label.
/// </summary>
[SpecificIfcPropertySubSetter]
internal sealed class LevelLabelPropertySubSetter : LevelPropertySubSetter
{
    /// <inheritdoc />
    public override IfcPropertyName PropertyName => IfcStandardNames.Name;

    /// <inheritdoc />
    protected override LevelDto SetProperty(LevelDto levelDto, object value)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(levelDto);

        // Using "as" yields null for a non-string value, so the next guard rejects wrong types
        // instead of a cast throwing.
        var label = value as string;
        Guard.ThrowIf.Variable.IsNull(label);

        // With returns a new LevelDto with only the label changed. The base assigns it back to
        // builder.Level.
        return levelDto.With(label: label);
    }
}
