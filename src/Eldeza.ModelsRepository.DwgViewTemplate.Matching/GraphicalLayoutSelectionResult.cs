using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DwgViewTemplate.Matching;

/// <summary>
/// What the layout selection found for one instance: no layout, or the selected layout (the first
/// matched) with the names of every layout the instance matched, in the template's order.
/// </summary>
public sealed class GraphicalLayoutSelectionResult
{
    private readonly ProductInstanceId _selectedLayoutId;
    private readonly ConstantList<string> _matchedLayoutNames;

    private GraphicalLayoutSelectionResult(ProductInstanceId selectedLayoutId, ConstantList<string> matchedLayoutNames)
    {
        _selectedLayoutId = selectedLayoutId;
        _matchedLayoutNames = matchedLayoutNames;
    }

    /// <summary>
    /// The instance matched no layout.
    /// </summary>
    public static GraphicalLayoutSelectionResult NotSelected { get; } =
        new(ProductInstanceId.Empty, ConstantList<string>.Empty);

    /// <summary>
    /// The instance matched the given layouts; the first of them is selected.
    /// </summary>
    public static GraphicalLayoutSelectionResult Selected(ProductInstanceId selectedLayoutId, ConstantList<string> matchedLayoutNames)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(matchedLayoutNames.IsValid, nameof(matchedLayoutNames));
        Guard.ThrowIf.Precondition.Failed(!matchedLayoutNames.IsEmpty, "A selected layout is one of the matched layouts.");

        return new GraphicalLayoutSelectionResult(selectedLayoutId, matchedLayoutNames);
    }

    /// <summary>
    /// True with the selected layout when the instance matched one.
    /// </summary>
    public bool TryGetSelectedGraphicalLayoutId(out ProductInstanceId layoutId)
    {
        layoutId = _selectedLayoutId;
        return !_matchedLayoutNames.IsEmpty;
    }

    /// <summary>
    /// True when the instance matched more than one layout: the selected one and the names of all
    /// it matched.
    /// </summary>
    public bool TryGetMultipleGraphicalLayouts(out ProductInstanceId selectedLayoutId, out ConstantList<string> allMatchedLayoutNames)
    {
        selectedLayoutId = _selectedLayoutId;
        allMatchedLayoutNames = _matchedLayoutNames;
        return _matchedLayoutNames.Count > 1;
    }
}
