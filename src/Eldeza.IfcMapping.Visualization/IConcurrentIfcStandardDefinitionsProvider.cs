using System.Diagnostics.CodeAnalysis;

using Eldeza.ModelsRepository.DataProvider;

using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.IfcMapping.Visualization;

/// <summary>
/// Gives the standard IFC definitions of each schema version.
/// </summary>
public interface IConcurrentIfcStandardDefinitionsProvider
{
    /// <summary>
    /// Gets the IFC classes of a schema version; false when the version has no definitions.
    /// </summary>
    bool TryGetIfcClasses(IfcVersion schemaVersion, out ConstantDictionary<IfcObjectClass, IfcClassInfo> classes);

    /// <summary>
    /// Gets the standard IFC properties of a schema version; false when the version has no definitions.
    /// </summary>
    bool TryGetStandardIfcProperties(IfcVersion schemaVersion, [MaybeNullWhen(false)] out StandardIfcProperties properties);

    /// <summary>
    /// Gets the IFC type a property's values are constrained to; false when the version or the property has none.
    /// </summary>
    bool TryGetIfcTypeConstraint(IfcVersion schemaVersion, IfcPropertyInfo property, out IfcTypeInfo typeConstraint);
}
