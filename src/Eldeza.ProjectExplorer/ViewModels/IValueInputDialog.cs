using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// Asks the user for a single value in a modal dialog.
/// </summary>
public interface IValueInputDialog
{
	/// <summary>
	/// Shows the dialog; <see langword="true"/> when the user confirms the value.
	/// </summary>
	bool TryGetValue(string windowTitle, string fieldLabel, string watermark, out string value);

	/// <summary>
	/// Shows the dialog offering the suggested values; <see langword="true"/> when the user confirms the value.
	/// </summary>
	bool TryGetValue(string windowTitle, string fieldLabel, string watermark, ConstantList<string> suggestions,
		out string value);
}
