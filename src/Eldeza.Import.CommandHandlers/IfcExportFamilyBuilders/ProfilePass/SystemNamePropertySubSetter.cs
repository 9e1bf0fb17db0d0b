/*
 * Fills the name of an instance's system builder from the IFC Name value when the instance has a
 * system and that name is still unset; type builders are left untouched.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass
{
    [BuiltInIfcPropertySubSetter]
    sealed class SystemNamePropertySubSetter : IBuiltInIfcPropertySubSetter
    {

        public IfcPropertyName PropertyName => IfcStandardNames.Name;

        public void SetProperty(ObjectInstanceDataTransferObjectBuilder builder, Lazy<object> value)
        {
            Guard.ThrowIf.Argument.IsNull(builder);
            Guard.ThrowIf.Argument.IsNull(value);

            if (builder.System is { } systemBuilder)
            {
                if (systemBuilder.Name is null)
                {
                    // The value is read only on this branch, and the cast requires a string.
                    systemBuilder.Name = (string)value.Value;
                }
            }
        }

        public void SetProperty(ObjectTypeDataTransferObjectBuilder builder, Lazy<object> value)
        {
        }
    }
}
