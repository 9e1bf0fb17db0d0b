/*
 * Exposes the mask editor's state to substring creation and serialization by forwarding each query
 * to the view model given at construction. It holds no state besides that view model, so every
 * answer reflects the view model at the time of the call.
 */
using Eldeza.Clipboard;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.Visualization.ViewModels;

namespace Eldeza.TableView.Visualization.Substrings
{
    internal sealed class MaskStateProvider : IMaskStateProvider, ISerializationContext
    {
        private readonly IMaskEditorViewModel _viewModel;

        public MaskStateProvider(IMaskEditorViewModel viewModel)
        {
            Guard.ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));

            _viewModel = viewModel;
        }

        public bool CanHandle<TMaskSubstring>() where TMaskSubstring : IMaskSubstring
        {
            return _viewModel.CanHandle<TMaskSubstring>();
        }

        public CountersNames GetCountersNames()
        {
            return _viewModel.GetCountersNames();
        }

        public InstanceId GetGlobalCounterId()
        {
            return _viewModel.GetGlobalCounterId();
        }

        public bool TryGetSummationKind(out SummationKind summationKind)
        {
            return _viewModel.TryGetSummationKind(out summationKind);
        }
    }
}
