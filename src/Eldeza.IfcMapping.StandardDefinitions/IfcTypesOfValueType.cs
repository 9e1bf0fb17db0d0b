/*
 * Pairs a list of IFC types with an optional default type.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcMapping.StandardDefinitions;

internal sealed class IfcTypesOfValueType
{
    public IfcTypesOfValueType(IfcTypeInfo? @default, ConstantList<IfcTypeInfo> ifcTypes)
    {
        // Rejects a ConstantList struct that was never initialized, as its IsValid flag reports.
        Guard.ThrowIf.Argument.IsStructNotInitialized(ifcTypes.IsValid);

        Default = @default;
        IfcTypes = ifcTypes;
    }

    public IfcTypeInfo? Default { get; }
    public ConstantList<IfcTypeInfo> IfcTypes { get; }
}
