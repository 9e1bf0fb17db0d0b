using Eldeza.ObjectsClassification;

namespace Eldeza.IfcStructureBuilding.IfcObjectInfo;

/// <summary>
/// Classifies IFC instances by their entity type name and caches the disciplines of the classifications.
/// </summary>
internal interface IConcurrentIfcInstanceClassificationCache
{
    /// <summary>
    /// Gets the classification of an IFC entity type name, or <see cref="Classification.Unknown" />.
    /// </summary>
    Classification GetClassificationOrDefault (string objectType);

    /// <summary>
    /// Gets the default discipline of a classification.
    /// </summary>
    Discipline GetOrAddDiscipline (Classification classification);
}
