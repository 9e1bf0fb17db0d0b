/*
 * Describes one IFC instance within a component: its global id, an integer OriginalIndex, its
 * hierarchy role, families keyed by facade id, and its graphic shells. Nothing can be reassigned
 * after construction.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.IfcStructureBuilding.IfcObjectInfo;

internal sealed class IfcInstanceInfo
{
    public IfcInstanceInfo(IfcGuid ifcGlobalId, int originalIndex, IfcHierarchyRole hierarchyRole,
        ConstantDictionary<FamilyFacadeId, IfcFamilyInfo> families, ConstantList<IfcGraphicShellInfo> graphicShells)
    {
        // Both collections must be initialised structs, though either may be empty.
        Guard.ThrowIf.Argument.IsStructNotInitialized(families.IsValid);
        Guard.ThrowIf.Argument.IsStructNotInitialized(graphicShells.IsValid);

        IfcGlobalId = ifcGlobalId;
        OriginalIndex = originalIndex;
        HierarchyRole = hierarchyRole;
        Families = families;
        GraphicShells = graphicShells;
    }

    public IfcGuid IfcGlobalId { get; }
    /// <summary>
    /// Stored as given, with no range check.
    /// </summary>
    public int OriginalIndex { get; }
    public IfcHierarchyRole HierarchyRole { get; }
    public ConstantDictionary<FamilyFacadeId, IfcFamilyInfo> Families { get; }
    public ConstantList<IfcGraphicShellInfo> GraphicShells { get; }
}
