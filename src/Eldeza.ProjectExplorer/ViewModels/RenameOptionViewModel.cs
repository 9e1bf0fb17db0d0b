/*
 * Holds a current name and an editable new name, which start out equal. It validates the new name
 * through IDataErrorInfo, so a binding can show an error while the new name is blank or unchanged.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Eldeza.ProjectExplorer.ViewModels;

public sealed class RenameOptionViewModel : INotifyPropertyChanged, IDataErrorInfo
{
	private string _newName;

	public RenameOptionViewModel(string currentName)
	{
		Guard.ThrowIf.Argument.IsNull(currentName);

		_newName = currentName;
		CurrentName = currentName;
	}

	public string CurrentName { get; }

	public string NewName
	{
		get => _newName;
		set
		{
			Guard.ThrowIf.Argument.IsNull(value);

			_newName = value;

			OnPropertyChanged(nameof(NewName));
		}
	}

	public event PropertyChangedEventHandler? PropertyChanged;

	private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}

	/// <summary>
	/// There is no object-level error; validation happens per property only.
	/// </summary>
	public string Error => string.Empty;

	public string this[string propertyName]
	{
		get
		{
			var result = string.Empty;

			if (propertyName is not nameof(NewName))
			{
				return result;
			}

			if (string.IsNullOrWhiteSpace(NewName))
			{
				result = Resources.Strings.FamilyNameNotSpecified;
			}

			// This check runs after the blank check and overwrites its message. When both apply,
			// for example when both names are whitespace only, the equal-name error is returned.
			if (string.Equals(NewName, CurrentName, comparisonType: StringComparison.Ordinal))
			{
				result = Resources.Strings.FamilyNameIsEqualToTheCurrentName;
			}

			return result;
		}
	}
}
