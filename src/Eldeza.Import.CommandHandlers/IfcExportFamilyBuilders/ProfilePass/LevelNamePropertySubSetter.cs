/*
 * Maps the IFC LongName property onto a level builder's Name. The lazy value is read and cast to
 * string only while Name is still null, so an earlier name is kept.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass;

[BuiltInIfcPropertySubSetter]
internal sealed class LevelNamePropertySubSetter : LevelPropertySubSetter
{
    public override IfcPropertyName PropertyName => IfcStandardNames.LongName;

    protected override void SetProperty(LevelBuilder builder, Lazy<object> value)
    {
        Guard.ThrowIf.Argument.IsNull(builder);
        Guard.ThrowIf.Argument.IsNull(value);

        if (builder.Name is null)
        {
            builder.Name = (string)value.Value;
        }
    }
}
