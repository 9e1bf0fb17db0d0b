using Eldeza.GraphicPrimitives.DTO;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass.ExportPropertyBuilders;

/// <summary>
/// Represents a base <see cref="ISpecificIfcPropertySubSetter" /> for level properties.
/// </summary>
internal abstract class LevelPropertySubSetter : ISpecificIfcPropertySubSetter
{
    /// <inheritdoc />
    public abstract IfcPropertyName PropertyName { get; }

    /// <summary>
    /// Sets the value to the <see cref="LevelDto"/>.
    /// </summary>
    /// <param name="levelDto">The <see cref="LevelDto"/> instance to set property to.</param>
    /// <param name="value">The value to set.</param>
    /// <returns>A new <see cref="LevelDto"/> instance.</returns>
    protected abstract LevelDto SetProperty(LevelDto levelDto, object value);

    /// <inheritdoc />
    public void SetProperty(ObjectInstanceDataTransferObjectBuilder builder, IfcObjectClass ifcClassName, object value)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(builder);

        // Only building storeys that already carry a Level record are updated; every other class,
        // or a builder with no Level, is left untouched.
        if (!ifcClassName.IsBuildingStorey() || builder.Level is null)
        {
            return;
        }

        // SetProperty returns a new LevelDto, so the result must be written back to the builder
        // for the change to stick.
        builder.Level = SetProperty(builder.Level, value);
    }

    /// <inheritdoc />
    public virtual void SetProperty(ObjectTypeDataTransferObjectBuilder builder, object value)
    {
    }
}
