/*
 * Serialization context that reads the editor view model's CurrentContext on each access instead
 * of storing a copy.
 */
using Eldeza.Clipboard;
using Prisarix.Common.Guard;


namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Serialization;

internal sealed class IfcMaskStateProvider: ISerializationContext {

    private readonly IIfcMaskEditorViewModel _viewModel;

    public IfcMaskStateProvider(IIfcMaskEditorViewModel viewModel) {
        ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));
        _viewModel = viewModel;
    }

    /// <summary>
    /// The property forwards on each read, so it reflects any change the view model makes after
    /// construction.
    /// </summary>
    public IfcMaskEditorContext Context => _viewModel.CurrentContext;

}
