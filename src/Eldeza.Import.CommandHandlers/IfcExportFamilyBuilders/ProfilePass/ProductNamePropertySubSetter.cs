/*
 * Fills the IFC Name attribute of an instance or a type from the evaluated property, but only
 * where that name is still null, so a name set earlier wins.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass
{
    [BuiltInIfcPropertySubSetter]
    sealed class ProductNamePropertySubSetter : IBuiltInIfcPropertySubSetter
    {
        public IfcPropertyName PropertyName => IfcStandardNames.Name;

        public void SetProperty(ObjectInstanceDataTransferObjectBuilder builder, Lazy<object> value)
        {
            Guard.ThrowIf.Argument.IsNull(builder);
            Guard.ThrowIf.Argument.IsNull(value);

            if (builder.InstanceName is null)
            {
                // Reading value.Value runs the shared factory unless another sub-setter already
                // has; the result must be a string or the cast throws.
                builder.InstanceName = (string)value.Value;
            }
        }

        public void SetProperty(ObjectTypeDataTransferObjectBuilder builder, Lazy<object> value)
        {
            Guard.ThrowIf.Argument.IsNull(builder);
            Guard.ThrowIf.Argument.IsNull(value);

            if (builder.TypeName is null)
            {
                builder.TypeName = (string)value.Value;
            }
        }
    }
}
