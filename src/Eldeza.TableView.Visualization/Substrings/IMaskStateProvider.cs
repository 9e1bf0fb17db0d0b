using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.TableView.Visualization.Substrings;

/// <summary>
/// The state of the mask being edited, as the pieces pasted into it read it.
/// </summary>
public interface IMaskStateProvider
{
    /// <summary>
    /// Whether the mask takes pieces of the given kind.
    /// </summary>
    bool CanHandle<TMaskSubstring>() where TMaskSubstring : IMaskSubstring;

    CountersNames GetCountersNames();

    /// <summary>
    /// The id of the mask's global counter.
    /// </summary>
    InstanceId GetGlobalCounterId();

    /// <summary>
    /// False when the mask has no summation kind to offer.
    /// </summary>
    bool TryGetSummationKind(out SummationKind summationKind);
}
