namespace Eldeza.Collaboration.Visualization;

internal sealed partial class BranchRenameViewModel
{
	/// <summary>
	/// The new name is correct when it is not blank and names no existing branch, ignoring case.
	/// </summary>
	public bool IsNameCorrect => !string.IsNullOrWhiteSpace( _newName ) && !_branchesNames.Contains( _newName );
}
