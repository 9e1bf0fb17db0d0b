namespace Eldeza.TableView.DataVisualisation;

/// <summary>
/// State of a table view's data: available, not ready yet, or why its source is not found.
/// </summary>
public enum TableViewStatus
{
    /// <summary>
    /// The data is built and can be shown.
    /// </summary>
    Available,

    /// <summary>
    /// The cached data is still loading.
    /// </summary>
    NotReady,

    /// <summary>
    /// The view was removed by the source model.
    /// </summary>
    RemovedBySourceModel,

    /// <summary>
    /// The view is hidden by the source model.
    /// </summary>
    HiddenBySourceModel,

    /// <summary>
    /// The view's profile is not found.
    /// </summary>
    ProfileNotFound,

    /// <summary>
    /// The view is not found.
    /// </summary>
    ViewNotFound
}
