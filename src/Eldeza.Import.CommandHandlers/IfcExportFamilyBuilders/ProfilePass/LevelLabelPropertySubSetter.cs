/*
 * Maps the IFC Name property onto a level builder's Label. The lazy value is read and cast to
 * string only while Label is still null, so an earlier label is kept.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass;

[BuiltInIfcPropertySubSetter]
internal sealed class LevelLabelPropertySubSetter : LevelPropertySubSetter
{
    public override IfcPropertyName PropertyName => IfcStandardNames.Name;

    protected override void SetProperty(LevelBuilder builder, Lazy<object> value)
    {
        Guard.ThrowIf.Argument.IsNull(builder);
        Guard.ThrowIf.Argument.IsNull(value);

        if (builder.Label is null)
        {
            builder.Label = (string)value.Value;
        }
    }
}
