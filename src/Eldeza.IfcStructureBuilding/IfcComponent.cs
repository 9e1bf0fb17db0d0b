/*
 * Immutable result for one IFC component: its GUID, the families resolved from all its instances,
 * and the graphic shells from which instance shells are derived.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.IfcStructureBuilding;

public sealed class IfcComponent
{
    #region Backing fields

    private readonly IfcComponentId _ifcComponentId;

    #endregion

    public IfcComponent (IfcComponentId componentId, ConstantList<IfcComponentFamily> families, IfcGraphicShells graphicShells)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized (families.IsValid);
        Guard.ThrowIf.Argument.IsNull (graphicShells);
        _ifcComponentId = componentId;
        Families = families;
        GraphicShells = graphicShells;
    }

    public IfcGuid IfcGlobalId => _ifcComponentId.IfcGuid;
    public ConstantList<IfcComponentFamily> Families { get; }

    /// <summary>
    /// GraphicShellsResolver.ResolveInstanceShells reads these shells' unlock flags to decide which
    /// mesh, color and transformation each instance keeps.
    /// </summary>
    public IfcGraphicShells GraphicShells { get; }
}
