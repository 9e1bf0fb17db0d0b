/*
 * Holds family mappers: an internal list of per-family maps, and a public match pairing an IFC
 * object class with maps keyed by family.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Import.CommandHandlers.Mapping;

internal record struct IfcTypeMapping(ConstantList<IfcPropertiesToFamilyPropertiesMap> FamiliesMappers);

public record struct IfcTypeMappingMatch(
        IfcObjectClass IfcObjectClass,
        IReadOnlyDictionary<IFamilyDescription, IfcPropertiesToFamilyPropertiesMap> FamiliesMappers);
