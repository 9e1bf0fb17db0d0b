/*
 * Immutable result for one placed instance of an IFC component. It keeps its own GUID, its parent
 * component's GUID, one instance family per component family, and its resolved graphic shells.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.IfcStructureBuilding;

public sealed class IfcComponentInstance
{
    #region Backing fields

    private readonly IfcComponentInstanceId _ifcComponentInstanceId;
    private readonly IfcComponentId _componentId;

    #endregion

    public IfcComponentInstance (IfcComponentInstanceId componentInstanceId, IfcComponentId componentId, ConstantList<IfcComponentInstanceFamily> families, IfcGraphicShells graphicShells)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized (families.IsValid);
        Guard.ThrowIf.Argument.IsNull (graphicShells);
        _ifcComponentInstanceId = componentInstanceId;
        _componentId = componentId;
        Families = families;
        GraphicShells = graphicShells;
    }

    public IfcGuid IfcGlobalId => _ifcComponentInstanceId.IfcGuid;
    /// <summary>
    /// Links the instance back to its IfcComponent, whose IfcGlobalId comes from the same
    /// IfcComponentId type.
    /// </summary>
    public IfcGuid IfcComponentGlobalId => _componentId.IfcGuid;
    public ConstantList<IfcComponentInstanceFamily> Families { get; }

    public IfcGraphicShells GraphicShells { get; }
}
