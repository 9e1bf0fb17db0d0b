namespace Eldeza.TableView.DataProvider;

/// <summary>
/// Converts table view masks into expressions, once a mask.
/// </summary>
public interface IConcurrentTableViewMaskToExpressionConverter
{
    /// <summary>
    /// The mask converted but for its references' values.
    /// </summary>
    IPartiallyConvertedToExpressionMask GetOrCreateExpressionByMask(MaskWithDependencies tableViewMask);
}
