namespace Eldeza.TableView.Visualization.ViewModels;

/// <summary>
/// The outcome of the post-summation mask's last check.
/// </summary>
public enum PostSummationMaskStatus
{
    /// <summary>
    /// The mask compiles to a text.
    /// </summary>
    Valid,

    /// <summary>
    /// The mask is unchecked since its last change, holds unavailable elements or does not compile.
    /// </summary>
    Invalid,

    /// <summary>
    /// The mask holds no sum element.
    /// </summary>
    SumIsMissing
}
