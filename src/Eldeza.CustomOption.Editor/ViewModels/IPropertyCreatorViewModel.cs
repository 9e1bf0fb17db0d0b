using System.Collections.Generic;
using System.ComponentModel;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CustomOption.Editor.ViewModels;

/// <summary>
/// The view model of the dialog that picks the type of a new property.
/// </summary>
public interface IPropertyCreatorViewModel : INotifyPropertyChanged
{
    /// <summary>
    /// The types a new property can take.
    /// </summary>
    IReadOnlyList<ITypeDefinition> TypeDefinitions { get; }

    /// <summary>
    /// The chosen type; null while nothing is chosen.
    /// </summary>
    ITypeDefinition? SelectedType { get; set; }
}
