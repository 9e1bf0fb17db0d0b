using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.PropertyPage.FormulaEditing.ViewModels;

/// <summary>
/// The state an indirect formula editor hands to pasted pieces: the families it shows and the
/// product instance its dependencies are bound to.
/// </summary>
public interface IIndirectFormulaEditorViewModel
{
    IActualFamilyFacadesData ActualFamilyFacadesData { get; }

    Optional<ProductInstanceId> DependencyInstanceId { get; }
}
