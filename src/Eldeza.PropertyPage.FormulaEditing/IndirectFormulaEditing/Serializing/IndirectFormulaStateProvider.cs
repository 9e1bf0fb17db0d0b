/*
 * Exposes the editor view model's family facade data and dependency instance id as the
 * serialization context that substring converters read while deserializing.
 */
using Prisarix.Common.Guard;
using Eldeza.Clipboard;
using Eldeza.Editor.Basic.Events;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.FormulaEditing.ViewModels;

namespace Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing.Serializing;

internal sealed class IndirectFormulaStateProvider : IIndirectFormulaStateProvider
{
    private readonly IIndirectFormulaEditorViewModel _viewModel;

    public IndirectFormulaStateProvider(IIndirectFormulaEditorViewModel viewModel)
    {
        viewModel.ThrowIfArgumentIsNull(nameof(viewModel));
        _viewModel = viewModel;
    }

    public IActualFamilyFacadesData GetActualFamilyFacadesData()
    {
        // The view model is read on each call rather than cached, so callers get its value at the
        // time of the call, not at construction.
        return _viewModel.ActualFamilyFacadesData;
    }

    public Optional<ProductInstanceId> GetDependencyInstanceId()
    {
        // Passed on as the Optional from the view model; the substring converter compares it with
        // the decoded field id.
        return _viewModel.DependencyInstanceId;
    }
}
