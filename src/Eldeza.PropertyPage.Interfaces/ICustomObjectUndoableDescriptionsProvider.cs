using System.ComponentModel;

namespace Eldeza.PropertyPage.Interfaces;

/// <summary>
/// Describes an editor's own item for the property grid as <see cref="ICustomObjectDescriptionsProvider{TItem}"/> does,
/// with each property's edit going through the editor's undo history; one description per item.
/// </summary>
public interface ICustomObjectUndoableDescriptionsProvider<in TItem>
    where TItem : INotifyPropertyChanged
{
    /// <summary>
    /// The item's undoable description; built on the first request and answered again for the same item after.
    /// </summary>
    ObjectDescription GetOrAddObjectDescription(TItem item);
}
