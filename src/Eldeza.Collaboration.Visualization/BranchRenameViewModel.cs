/*
 * Backs the branch rename dialog. It holds the current name, the new name being typed, and the
 * names of existing branches. Each change to NewName raises change notifications for NewName and
 * for IsNameCorrect, so any binding on the validity flag refreshes as the user types.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.Extensions;
using Prisarix.StructLinq;

namespace Eldeza.Collaboration.Visualization;

internal sealed partial class BranchRenameViewModel : INotifyPropertyChanged
{
	private readonly ConstantSet<string> _branchesNames;

	private string _newName = String.Empty;

	public BranchRenameViewModel( string currentName, StructEnumerable<string> branchesNames )
	{
		Guard.ThrowIf.Argument.IsNull( currentName, nameof( currentName ) );
		// Existing names are compared ignoring case, so "Main" and "main" count as the same name.
		_branchesNames = branchesNames.ToConstantSet( StringComparer.OrdinalIgnoreCase );
		CurrentName = currentName;
	}

	public string CurrentName { get; }

	public string NewName
	{
		get => _newName;
		set
		{
			// A null new name throws instead of being stored.
			Guard.ThrowIf.Argument.IsNull( value, nameof( value ) );
			_newName = value;
			OnPropertyChanged();
			OnPropertyChanged( nameof( IsNameCorrect ) );
		}
	}

	public event PropertyChangedEventHandler? PropertyChanged;

	private void OnPropertyChanged( [CallerMemberName] string? propertyName = null )
	{
		PropertyChanged?.Invoke( this, new PropertyChangedEventArgs( propertyName ) );
	}
}
