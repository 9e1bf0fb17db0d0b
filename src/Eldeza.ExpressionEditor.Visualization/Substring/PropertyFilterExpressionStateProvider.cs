/*
 * Exposes the condition names held by a property-filter conditions view model.
 */
using System.Collections.Generic;
using Eldeza.Clipboard;
using Eldeza.ExpressionEditor.Visualization.ViewModel;
using Prisarix.Common.Guard;

#nullable disable

namespace Eldeza.ExpressionEditor.Visualization.Substring;

internal sealed class PropertyFilterExpressionStateProvider : IPropertyFilterExpressionStateProvider
{
    private readonly IPropertyFilterConditionsViewModel _viewModel;

    public PropertyFilterExpressionStateProvider(IPropertyFilterConditionsViewModel viewModel)
    {
        Guard.ThrowIf.Argument.IsNull(viewModel);
        _viewModel = viewModel;
    }

    /// <summary>
    /// Reads through to the view model on every access, so callers see its current names rather
    /// than a copy taken at construction.
    /// </summary>
    public IReadOnlyDictionary<ExpressionConditionId, string> ConditionsNames => _viewModel.ConditionsNames;
}
