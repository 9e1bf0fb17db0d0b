namespace Eldeza.IfcStructureBuilding.IfcObjectInfo;

/// <summary>
/// The place of an imported instance in the spatial hierarchy.
/// </summary>
internal enum IfcHierarchyRole
{
    /// <summary>
    /// An element outside any building.
    /// </summary>
    ProjectElement,

    /// <summary>
    /// An element of a building.
    /// </summary>
    BuildingElement,

    /// <summary>
    /// A building.
    /// </summary>
    Building,

    /// <summary>
    /// A level (storey) of a building.
    /// </summary>
    Level,
}
