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
    /// A building: the helper gives an object's building only on the building itself, so the project info builder's
    /// role for an instance with a building is the one the level-in-building relations look for.
    /// </summary>
    BuildingElement,

    /// <summary>
    /// A building (the role the project info builder names <see cref="BuildingElement"/>).
    /// </summary>
    Building = BuildingElement,

    /// <summary>
    /// A level (storey) of a building.
    /// </summary>
    Level,
}
