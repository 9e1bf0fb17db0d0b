namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// Asks the user for a code and a title in a modal dialog.
/// </summary>
public interface ICodeAndTitleInputDialog
{
	/// <summary>
	/// Shows the dialog; <see langword="true"/> when the user confirms the code and title.
	/// </summary>
	bool TryGetCodeAndTitle(string windowTitle, string codeLabel, string codeWatermark, string titleLabel,
		string titleWatermark, out string code, out string title);
}
