/*
 * Holds the optional family ids of the export rule and the import rule as one value-equal pair.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcMapping.Visualization.Implementation.TreeItems;

internal readonly record struct IfcMappingPropertyTranslationRuleFamilyIds(
    FamilyId? ExportRuleFamilyId,
    FamilyId? ImportRuleFamilyId);
