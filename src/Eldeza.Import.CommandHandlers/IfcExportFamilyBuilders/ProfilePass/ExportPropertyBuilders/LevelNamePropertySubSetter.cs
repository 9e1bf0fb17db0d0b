/*
 * Copies an IFC LongName value into a building storey's LevelDto name. The LevelPropertySubSetter
 * base limits it to building-storey classes that already have a Level, and then stores the result.
 */
using Eldeza.GraphicPrimitives.DTO;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass.ExportPropertyBuilders;

/// <summary>
/// Represents a <see cref="ISpecificIfcPropertySubSetter"/> for the level name.
/// </summary>
[SpecificIfcPropertySubSetter]
internal sealed class LevelNamePropertySubSetter : LevelPropertySubSetter
{
    /// <inheritdoc />
    public override IfcPropertyName PropertyName => IfcStandardNames.LongName;

    /// <inheritdoc />
    protected override LevelDto SetProperty(LevelDto levelDto, object value)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(levelDto);

        // A non-string value becomes null here and is rejected by the variable guard.
        var name = value as string;
        Guard.ThrowIf.Variable.IsNull(name);

        // Only the name is changed in the new LevelDto, and the label is kept.
        return levelDto.With(name: name);
    }
}
