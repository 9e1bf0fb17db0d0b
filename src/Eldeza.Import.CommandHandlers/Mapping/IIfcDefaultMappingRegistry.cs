using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.IfcMapping;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Import.CommandHandlers.Mapping;

/// <summary>
/// The default mapping of IFC classes and properties to families, read from the mapping file.
/// </summary>
internal interface IIfcDefaultMappingRegistry
{
    /// <summary>
    /// The IFC properties that are never imported without an explicit rule.
    /// </summary>
    ConstantList<IfcPropertyInfo> IgnoredProperties { get; }

    /// <summary>
    /// Finds the IFC class whose family group best matches the given families (for export).
    /// </summary>
    bool TryGetMappingByFamilies(IReadOnlyList<IReadOnlyFamily> families, out IfcTypeMappingMatch ifcTypeMapping);

    /// <summary>
    /// The family maps of an IFC class (for import), by family description; empty for an unmapped class.
    /// </summary>
    IReadOnlyDictionary<IFamilyDescription, IfcPropertiesToFamilyPropertiesMap> GetMapByIfcType(IfcObjectClass ifcObjectClass);
}
