namespace Eldeza.ImportToProject.Visualization.IfcModelConstructions;

/// <summary>
/// How a construction of the IFC model stands against the constructions of the project.
/// </summary>
internal enum IfcModelConstructionStatus
{
    /// <summary>Aligned with a construction of the project.</summary>
    Aligned,

    /// <summary>A building aligned with a construction of the project, with a part below it that is not.</summary>
    PartlyAligned,

    /// <summary>Aligned with no construction of the project.</summary>
    Unaligned,

    /// <summary>Created in the project by the import.</summary>
    Created,

    /// <summary>A building of the project that no construction of the model is aligned with.</summary>
    Unused,
}
