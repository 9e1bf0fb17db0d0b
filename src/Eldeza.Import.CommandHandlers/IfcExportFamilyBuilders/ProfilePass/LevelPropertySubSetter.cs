/*
 * Base for the level property sub-setters. The instance overload takes the builder's Level and
 * hands it to the derived SetProperty, doing nothing when there is no level builder. The
 * object-type overload is an overridable no-op.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass;

internal abstract class LevelPropertySubSetter : IBuiltInIfcPropertySubSetter
{
    public abstract IfcPropertyName PropertyName{ get; }

    public void SetProperty(ObjectInstanceDataTransferObjectBuilder builder, Lazy<object> value)
    {
        Guard.ThrowIf.Argument.IsNull(builder);
        Guard.ThrowIf.Argument.IsNull(value);

        var levelBuilder = builder.Level;
        if (levelBuilder is not null)
        {
            SetProperty(levelBuilder, value);
        }
    }

    protected abstract void SetProperty(LevelBuilder builder, Lazy<object> value);

    public virtual void SetProperty(ObjectTypeDataTransferObjectBuilder builder, Lazy<object> value)
    {
    }
}
