/*
 * Holds one IFC component as gathered for structure building: its global id, the families it owns
 * keyed by facade id, and its instance infos. IfcModelStructureBuilder walks these instances in
 * order to emit one instance record each.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.IfcStructureBuilding.IfcObjectInfo;

internal sealed class IfcComponentInfo
{
    public IfcComponentInfo(IfcGuid ifcGlobalId, ConstantDictionary<FamilyFacadeId, IfcFamilyInfo> ownFamilies,
        ConstantList<IfcInstanceInfo> instances)
    {
        // Default constant collections are rejected, while empty ones are accepted.
        Guard.ThrowIf.Argument.IsStructNotInitialized(ownFamilies.IsValid);
        Guard.ThrowIf.Argument.IsStructNotInitialized(instances.IsValid);

        IfcGlobalId = ifcGlobalId;
        OwnFamilies = ownFamilies;
        Instances = instances;
    }

    public IfcGuid IfcGlobalId { get; }
    public ConstantDictionary<FamilyFacadeId,IfcFamilyInfo> OwnFamilies { get; }
    public ConstantList<IfcInstanceInfo> Instances { get; }
}
