using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.Constructions.OldLevelsConversion;

/// <summary>
/// Defines kind of an object that is obtained from a set of queries
/// </summary>
public enum OldOrNewConstructionKind
{
    /// <summary>
    /// Defines that the annotated object is an old building
    /// </summary>
    OldBuilding,

    /// <summary>
    /// Defines that the annotated object is an old level
    /// </summary>
    OldLevel,

    /// <summary>
    /// Defines that the annotated object is a new construction
    /// </summary>
    NewConstruction,

    /// <summary>
    /// Used during indexing to detect that query kind has not been determined
    /// </summary>
    None
}
