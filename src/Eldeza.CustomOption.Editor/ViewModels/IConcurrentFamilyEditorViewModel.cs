/*
 * Declares what a family editor view binds to: an observable collection of cached family entries,
 * a family view model, a read-write selected entry and an add command.
 */
using System.Windows.Input;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using System.Collections.ObjectModel;

namespace Eldeza.CustomOption.Editor.ViewModels;

/// <summary>
/// Описывает ViewModel для Editor опций
/// </summary>
public interface IConcurrentFamilyEditorViewModel
{
    ObservableCollection<IDataCacheEntry<IFamilyFacadeData>> Families { get; }

    IFamilyViewModel FamilyViewModel { get; }

    IDataCacheEntry<IFamilyFacadeData> SelectedOption { get; set; }

    ICommand AddFamilyCommand { get; }
}
