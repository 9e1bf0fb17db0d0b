/*
 * Holds a fixed catalogue of standard IFC properties and answers two lookups: which properties
 * belong to a property set, and which property sets belong to an IFC class. Both lookups return an
 * empty set instead of failing when the key is unknown, so callers can enumerate the result
 * without checking. The flat StandardProperties set is kept alongside the two maps, and nothing
 * here checks it against them.
 */
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.IfcMapping.Visualization;

public sealed class StandardIfcProperties
{
    /// <summary>
    /// Maps each known property set to its properties; read only through GetProperties.
    /// </summary>
    private readonly ConstantDictionary<IfcPropertySetInfo, ConstantSet<IfcPropertyInfo>> _propertiesByPropertySet;
    /// <summary>
    /// Maps each known IFC class to its property sets; read only through GetPropertySets.
    /// </summary>
    private readonly ConstantDictionary<IfcClassInfo, ConstantSet<IfcPropertySetInfo>> _propertySetsByClass;

    public StandardIfcProperties(
        ConstantSet<IfcPropertyInfo> standardProperties,
        ConstantDictionary<IfcPropertySetInfo, ConstantSet<IfcPropertyInfo>> propertiesByPropertySet,
        ConstantDictionary<IfcClassInfo, ConstantSet<IfcPropertySetInfo>> propertySetsByClass)
    {
        // IsValid is false for a default-constructed struct, so an uninitialised collection is
        // rejected here rather than failing later inside a lookup.
        Guard.ThrowIf.Argument.IsStructNotInitialized(propertySetsByClass.IsValid, nameof(propertySetsByClass));
        Guard.ThrowIf.Argument.IsStructNotInitialized(propertiesByPropertySet.IsValid, nameof(propertiesByPropertySet));
        Guard.ThrowIf.Argument.IsStructNotInitialized(standardProperties.IsValid, nameof(standardProperties));

        StandardProperties = standardProperties;
        _propertiesByPropertySet = propertiesByPropertySet;
        _propertySetsByClass = propertySetsByClass;
    }

    /// <summary>
    /// Passed in as given, not derived from the two maps.
    /// </summary>
    public ConstantSet<IfcPropertyInfo> StandardProperties { get; }

    /// <summary>
    /// Gives the standard properties of the property set; none for a set the standard does not know.
    /// </summary>
    public ConstantSet<IfcPropertyInfo> GetProperties(IfcPropertySetInfo propertySet) =>
        _propertiesByPropertySet.TryGetValue(propertySet, out var properties) ? properties : ConstantSet<IfcPropertyInfo>.Empty;

    /// <summary>
    /// Gives the standard property sets of the IFC class; none for a class the standard does not know.
    /// </summary>
    public ConstantSet<IfcPropertySetInfo> GetPropertySets(IfcClassInfo ifcClass) =>
        _propertySetsByClass.TryGetValue(ifcClass, out var propertySets) ? propertySets : ConstantSet<IfcPropertySetInfo>.Empty;

    /// <summary>
    /// Shared instance with no entries: every lookup returns an empty set, and StandardProperties
    /// is empty too.
    /// </summary>
    public static StandardIfcProperties Empty { get; } = new(
        ConstantSet<IfcPropertyInfo>.Empty,
        ConstantDictionary<IfcPropertySetInfo, ConstantSet<IfcPropertyInfo>>.Empty,
        ConstantDictionary<IfcClassInfo, ConstantSet<IfcPropertySetInfo>>.Empty);
}
