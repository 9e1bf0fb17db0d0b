/*
 * Base for sub-setters that write into an instance's room: the instance overload skips instances
 * without a room and hands the room builder to the subclass, while type builders are ignored
 * unless a subclass overrides that overload.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass
{
    abstract class RoomPropertySubSetter : IBuiltInIfcPropertySubSetter
    {
        public abstract IfcPropertyName PropertyName { get; }

        public void SetProperty(ObjectInstanceDataTransferObjectBuilder builder, Lazy<object> value)
        {
            Guard.ThrowIf.Argument.IsNull(builder);
            Guard.ThrowIf.Argument.IsNull(value);

            if (builder.Room != null)
            {
                SetProperty(builder.Room, value);
            }
        }

        public virtual void SetProperty(ObjectTypeDataTransferObjectBuilder builder, Lazy<object> value)
        {
        }

        protected abstract void SetProperty(RoomBuilder builder, Lazy<object> value);
    }
}
