namespace Eldeza.PropertyPage.FormulaEditing.ViewModels;

/// <summary>
/// The dialog that makes a property take its value from a property of another object.
/// </summary>
public interface IConcurrentDependentFieldSettingViewModel : IConcurrentDependencySettingViewModel
{
}
