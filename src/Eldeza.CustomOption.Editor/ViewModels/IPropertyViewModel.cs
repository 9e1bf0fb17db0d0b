using System.Collections.Generic;
using System.Windows.Input;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CustomOption.Editor.ViewModels;

/// <summary>
/// One property of a custom option in the editor; a change made in it is sent to the repository.
/// </summary>
public interface IPropertyViewModel
{
    DataValueFieldId Id { get; }

    bool IsEditable { get; }

    bool IsCustomEnumType { get; }

    /// <summary>
    /// Opens the editor of the custom enumeration's values.
    /// </summary>
    ICommand EditCustomEnum { get; }

    string Name { get; set; }

    string CategoryName { get; set; }

    string Clarification { get; set; }

    IReadOnlyList<CustomEnumValue> RangeValidValues { get; }

    ITypeDefinition Type { get; set; }

    /// <summary>
    /// Shows the repository's data of the property, sending nothing back.
    /// </summary>
    void Update(IPropertyData data, InstanceId familyDescriptionId, bool isEditable);
}
