/*
 * Carries per-instance IFC export state: an optional IFC class, the family builders, the matched
 * class translation rules, and whether a class rule applied.
 */
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders;

internal sealed record IfcInstanceBuildingContext
    (IfcObjectClass? IfcObjectClass, FamilyBuilders FamilyBuilders, ClassTranslationRulesMatchingInstance MatchingRules,
        bool HasAppliedClassRule);
