using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ProductViewsNavigation;

/// <summary>
/// Takes the user to the view a view clip reference was cut from.
/// </summary>
public interface IConcurrentClipSourceViewNavigator
{
    /// <summary>
    /// Opens (or brings to the front) the source view's drawing; false when the view is not a
    /// space drawing view of the project.
    /// </summary>
    bool TryOpenSourceView(ViewId sourceViewId);

    /// <summary>
    /// Selects the source view in the project tree; false when the view is not in the project.
    /// </summary>
    bool TrySelectSourceViewInTree(ViewId sourceViewId);
}
