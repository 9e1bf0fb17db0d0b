using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass.ExportPropertyBuilders;

/// <inheritdoc />
internal sealed class SpecificIfcPropertySetter : ISpecificIfcPropertySetter
{
    private readonly ConstantList<ISpecificIfcPropertySubSetter> _subSetters;

    /// <summary>
    /// Initializes a new instance of the <see cref="SpecificIfcPropertySetter"/> class with the specified parameters.
    /// </summary>
    /// <param name="subSetters">The sub setters to use to set IFC properties from specific families.</param>
    public SpecificIfcPropertySetter(ConstantList<ISpecificIfcPropertySubSetter> subSetters)
    {
        // ConstantList is a struct, so a default value must be rejected here, not a null
        // reference.
        Guard.ThrowIf.Argument.IsStructNotInitialized(subSetters.IsValid);
        _subSetters = subSetters;
    }

    /// <inheritdoc />
    public void SetProperty(ObjectInstanceDataTransferObjectBuilder builder, IfcObjectClass ifcClassName, object value)
    {
        Guard.ThrowIf.Argument.IsNull(builder);
        Guard.ThrowIf.Argument.IsNull(value);

        // Every sub-setter is called with the same value, and each one filters by IFC class and
        // property itself; several may write at once, such as product name together with level
        // label for a storey.
        foreach (var subSetter in _subSetters)
        {
            subSetter.SetProperty(builder, ifcClassName, value);
        }
    }

    /// <inheritdoc />
    public void SetProperty(ObjectTypeDataTransferObjectBuilder builder, object value)
    {
        Guard.ThrowIf.Argument.IsNull(builder);
        Guard.ThrowIf.Argument.IsNull(value);

        foreach (var subSetter in _subSetters)
        {
            // Type builders also get every sub-setter, and most of them ignore the call.
            subSetter.SetProperty(builder, value);
        }
    }
}
