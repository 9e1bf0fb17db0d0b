using Eldeza.Windows.Input;

namespace Eldeza.IfcMapping.Visualization.ViewModel;

/// <summary>
/// The IFC mapping profile editor window's model: the commands its keys reach.
/// </summary>
public interface IConcurrentEditIfcMappingProfileViewModel
{
    RelayCommand UndoCommand { get; }

    RelayCommand RedoCommand { get; }

    RelayCommand RemoveClassTranslationRuleCommand { get; }

    RelayCommand RemoveInstanceFilterCommand { get; }

    RelayCommand RemoveFamilyFilterCommand { get; }

    RelayCommand RemoveFamilyTranslationRuleCommand { get; }

    RelayCommand CopyTreeItemCommand { get; }

    RelayCommand PasteTreeItemCommand { get; }
}
