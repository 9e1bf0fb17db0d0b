/*
 * Holds the raw string form of the standard IFC definitions as plain dictionaries and lists, which
 * IfcStandardDefinitionsDtoConverter turns into typed constant collections. The constructor
 * rejects any null argument and keeps the given instances as they are.
 */
using Eldeza.Functional;
using Eldeza.IfcMapping.Visualization;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.IfcMapping.StandardDefinitions;

internal sealed class IfcStandardDefinitionsDto
{
    public IfcStandardDefinitionsDto(Dictionary<string, string> classFullNamesByName, List<string> standardProperties, Dictionary<string, Dictionary<string, string>?> propertyTypesByPropertySet, Dictionary<string, List<string>> propertySetsByClass)
    {
        Guard.ThrowIf.Argument.IsNull(propertySetsByClass);
        Guard.ThrowIf.Argument.IsNull(propertyTypesByPropertySet);
        Guard.ThrowIf.Argument.IsNull(standardProperties);
        Guard.ThrowIf.Argument.IsNull(classFullNamesByName);
        ClassFullNamesByName = classFullNamesByName;
        StandardProperties = standardProperties;
        PropertyTypesByPropertySet = propertyTypesByPropertySet;
        PropertySetsByClass = propertySetsByClass;
    }

    public Dictionary<string, string> ClassFullNamesByName { get; }
    public List<string> StandardProperties { get; }
    /// <summary>
    /// Keyed by property set name: inner keys are property names and inner values are type names,
    /// which the converter skips when null.
    /// </summary>
    public Dictionary<string, Dictionary<string, string>?> PropertyTypesByPropertySet { get; }
    /// <summary>
    /// Keyed by class name: values are the names of that class's property sets.
    /// </summary>
    public Dictionary<string, List<string>> PropertySetsByClass { get; }
}
