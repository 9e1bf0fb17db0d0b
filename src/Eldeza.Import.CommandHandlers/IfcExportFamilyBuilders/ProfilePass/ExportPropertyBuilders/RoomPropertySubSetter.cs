using Eldeza.GraphicPrimitives.DTO;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass.ExportPropertyBuilders;

/// <summary>
/// Represents a base <see cref="ISpecificIfcPropertySubSetter" /> for room properties.
/// </summary>
internal abstract class RoomPropertySubSetter : ISpecificIfcPropertySubSetter
{
    /// <inheritdoc />
    public abstract IfcPropertyName PropertyName { get; }

    /// <summary>
    /// Sets the value to the <see cref="RoomDto"/>.
    /// </summary>
    /// <param name="roomDto">The <see cref="RoomDto"/> instance to set property to.</param>
    /// <param name="value">The value to set.</param>
    /// <returns>A new <see cref="RoomDto"/> instance.</returns>
    protected abstract RoomDto SetProperty(RoomDto roomDto, object value);

    /// <inheritdoc />
    public void SetProperty(ObjectInstanceDataTransferObjectBuilder builder, IfcObjectClass ifcClassName, object value)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(builder);

        // Only spaces that already carry a Room record are updated, so other classes pass through.
        if (!ifcClassName.IsSpace() || builder.Room is null)
        {
            return;
        }

        // RoomDto is rebuilt rather than changed in place, so the new instance is assigned back.
        builder.Room = SetProperty(builder.Room, value);
    }

    /// <inheritdoc />
    public virtual void SetProperty(ObjectTypeDataTransferObjectBuilder builder, object value)
    {
    }
}
