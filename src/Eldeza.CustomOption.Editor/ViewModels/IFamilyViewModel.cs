using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Eldeza.CustomOption.Editor.ViewsSettings;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CustomOption.Editor.ViewModels;

/// <summary>
/// The property list of the family chosen in an editor: its properties' view models and the commands
/// that add and remove a property.
/// </summary>
public interface IFamilyViewModel : INotifyPropertyChanged
{
    /// <summary>
    /// The property list's layout, kept in the user's data between sessions.
    /// </summary>
    PropertyListEditorControlSettings Settings { get; set; }

    /// <summary>
    /// Whether the chosen family's properties may be changed.
    /// </summary>
    bool IsEditable { get; }

    /// <summary>
    /// The visible properties of the chosen family.
    /// </summary>
    ObservableCollection<IPropertyViewModel> Properties { get; }

    ICommand AddPropertyCommand { get; }

    ICommand RemovePropertyCommand { get; }

    IPropertyViewModel? SelectedProperty { get; set; }

    /// <summary>
    /// Shows the properties of another family, or none for null.
    /// </summary>
    void SelectedFamilyChanged(IDataCacheEntry<IFamilyFacadeData>? facadeDataCache);

    /// <summary>
    /// Refreshes the properties when the changed family is the chosen one.
    /// </summary>
    void UpdateProperties(InstanceId familyDescriptionId);
}
