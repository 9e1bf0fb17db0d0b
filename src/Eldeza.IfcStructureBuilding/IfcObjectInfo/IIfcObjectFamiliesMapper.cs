using Eldeza.IfcImport.Primitives;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.IfcStructureBuilding.IfcObjectInfo;

/// <summary>
/// Maps the property sets of IFC objects to families.
/// </summary>
public interface IIfcObjectFamiliesMapper
{
    /// <summary>
    /// Maps the property sets of an object of the given IFC class to families.
    /// </summary>
    ConstantList<IfcFamilyInfo> MapToFamilies (ReadOnlyList<PropertySetDataTransferObject> propertySets, IfcObjectClass ifcObjectClass);
}
