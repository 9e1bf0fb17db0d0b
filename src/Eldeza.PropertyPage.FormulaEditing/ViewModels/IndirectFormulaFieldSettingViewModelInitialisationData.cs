/*
 * Immutable inputs for an indirect-formula setting: value type, starting indirect dependencies, an
 * optional allowed product instance, a family filter and family facade data.
 */
using Eldeza.Editor.Basic.Events;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.FamiliesExplorer;
using Eldeza.FamiliesExplorer.Interfaces;

namespace Eldeza.PropertyPage.FormulaEditing.ViewModels;

public readonly record struct IndirectFormulaFieldSettingViewModelInitialisationData(
    Type PropertyValueType,
    IndirectFormulaEvaluationDependencies InitialFormulaEvaluationDependencies,
    Optional<ProductInstanceId> AllowedProductInstanceIdForIndirectDependencies,
    IFamilyAllowabilityFilter FamilyFilter,
    IActualFamilyFacadesData ActualFamilyFacadesData);
