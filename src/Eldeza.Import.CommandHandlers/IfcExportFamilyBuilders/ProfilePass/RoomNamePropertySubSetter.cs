/*
 * Copies the IFC LongName value into the room's Name on instances that have a room, keeping any
 * name already set.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass
{
    [BuiltInIfcPropertySubSetter]
    sealed class RoomNamePropertySubSetter : RoomPropertySubSetter
    {
        /// <summary>
        /// Pairs with RoomNumberPropertySubSetter, which takes the IFC Name for the room number.
        /// </summary>
        public override IfcPropertyName PropertyName => IfcStandardNames.LongName;

        protected override void SetProperty(RoomBuilder builder, Lazy<object> value)
        {
            Guard.ThrowIf.Argument.IsNull(builder);
            Guard.ThrowIf.Argument.IsNull(value);

            if (builder.Name is null)
            {
                builder.Name = (string)value.Value;
            }
        }
    }
}
