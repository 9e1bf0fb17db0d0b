using System.Diagnostics.CodeAnalysis;

using Eldeza.ModelsRepository.DataProvider;

using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.IfcMapping.Visualization;

/// <summary>
/// Gives the correspondences between the value types and the IFC data types of each schema version.
/// </summary>
public interface IConcurrentIfcValueTypeCorrespondencesProvider
{
    /// <summary>
    /// Gets every correspondence of a schema version.
    /// </summary>
    ConstantSet<IfcValueTypeCorrespondence> GetCorrespondences(IfcVersion schemaVersion);

    /// <summary>
    /// Gets the correspondence of a value type and an IFC data type.
    /// </summary>
    bool TryGetCorrespondence(IfcVersion schemaVersion, TypeDefinitionId typeDefinitionId, IfcTypeInfo ifcDataType,
        [MaybeNullWhen(false)] out IfcValueTypeCorrespondence correspondence);

    /// <summary>
    /// Gets the default correspondence of a value type.
    /// </summary>
    bool TryGetDefaultCorrespondence(IfcVersion schemaVersion, TypeDefinitionId typeDefinitionId,
        [MaybeNullWhen(false)] out IfcValueTypeCorrespondence correspondence);
}
