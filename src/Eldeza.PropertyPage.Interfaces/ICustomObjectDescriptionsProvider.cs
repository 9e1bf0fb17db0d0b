using System.ComponentModel;

namespace Eldeza.PropertyPage.Interfaces;

/// <summary>
/// Describes an editor's own item (a tree item of a template or profile editor) for the property grid, one description
/// per item, from the annotations on the item's properties.
/// </summary>
public interface ICustomObjectDescriptionsProvider<in TItem>
    where TItem : INotifyPropertyChanged
{
    /// <summary>
    /// The item's description; built on the first request and answered again for the same item after.
    /// </summary>
    ObjectDescription GetOrAddObjectDescription(TItem item);
}
