/*
 * The result of GetDataForIndirectFormulaEditingCommand: the edited field's initial expression and
 * dependencies, an optional product instance that indirect dependencies may point to, the facade
 * ids guaranteed for it, and current facade data keyed by id.
 */
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.Editor.Basic.Events;
public sealed record DataForIndirectFormulaEditingWithSingleDependencyInstance(
    IndirectFormulaEvaluationDependencies InitialIndirectFormulaEvaluationDependencies,
    Optional<ProductInstanceId> AllowedProductInstanceIdForIndirectDependencies,
    ConstantSet<FamilyFacadeId> GuaranteedFamilyFacadeIdsForAllowedDependency,
    ConstantDictionary<FamilyFacadeId, IFamilyFacadeData> ActualFamilyFacadeData
);
