/*
 * Copies the IFC Name value into the room's Number on instances that have a room, unless a number
 * is already set.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass
{
    [BuiltInIfcPropertySubSetter]
    sealed class RoomNumberPropertySubSetter : RoomPropertySubSetter
    {
        /// <summary>
        /// IFC Name feeds the room number here; the product and system sub-setters also handle
        /// Name.
        /// </summary>
        public override IfcPropertyName PropertyName => IfcStandardNames.Name;

        protected override void SetProperty(RoomBuilder builder, Lazy<object> value)
        {
            Guard.ThrowIf.Argument.IsNull(builder);
            Guard.ThrowIf.Argument.IsNull(value);

            if (builder.Number is null)
            {
                builder.Number = (string)value.Value;
            }
        }
    }
}
