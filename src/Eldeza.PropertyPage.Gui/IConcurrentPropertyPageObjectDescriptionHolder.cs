using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.PropertyPage.Interfaces;

namespace Eldeza.PropertyPage.Gui;

/// <summary>
/// Holds the description of the objects the property page shows, and tells when it is replaced.
/// </summary>
public interface IConcurrentPropertyPageObjectDescriptionHolder
{
    /// <summary>
    /// Raised with the new description each time the shown objects' data changes.
    /// </summary>
    event EventHandler<ObjectDescriptionChangedEventArgs>? ObjectDescriptionChanged;

    /// <summary>
    /// Starts describing the given sets of selected objects in place of the earlier ones.
    /// </summary>
    Task CreateNewObjectDescriptionAsync(IReadOnlySet<SelectionSetTuple> selectionSetTuples);
}
