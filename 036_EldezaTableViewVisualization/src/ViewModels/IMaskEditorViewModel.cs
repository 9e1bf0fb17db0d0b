using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.Visualization.Substrings;

namespace Eldeza.TableView.Visualization.ViewModels;

/// <summary>
/// The view model of a mask editor window, which knows the mask's counters and summation kind.
/// </summary>
public interface IMaskEditorViewModel
{
    /// <summary>
    /// Whether the edited mask takes pieces of the given kind.
    /// </summary>
    bool CanHandle<TMaskSubstring>() where TMaskSubstring : IMaskSubstring;

    CountersNames GetCountersNames();

    InstanceId GetGlobalCounterId();

    /// <summary>
    /// False when the edited mask has no summation kind.
    /// </summary>
    bool TryGetSummationKind(out SummationKind summationKind);
}
