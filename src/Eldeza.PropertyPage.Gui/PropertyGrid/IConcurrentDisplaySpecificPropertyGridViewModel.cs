using Eldeza.ModelsRepository.DataCache.PropertyPage;

namespace Eldeza.PropertyPage.Gui.PropertyGrid;

/// <summary>
/// A property grid that shows the properties of objects given by their ids (not the project's selection), as Eldeza.CadProjectDemo.Commands's
/// repeat along axis command shows the repeaters it made.
/// </summary>
public interface IConcurrentDisplaySpecificPropertyGridViewModel : IConcurrentPropertyGridViewModel
{
    /// <summary>
    /// Starts showing the properties of the given sets of objects in place of the earlier ones; the description is set
    /// once the objects' data is read.
    /// </summary>
    Task CreateNewObjectDescriptionFromIdsAsync(IReadOnlySet<SelectionSetTuple> selectionSetTuples);
}
