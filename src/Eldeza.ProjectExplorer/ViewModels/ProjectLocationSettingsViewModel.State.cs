using System;
using System.IO;
using System.Linq;
using Eldeza.ProjectExplorer.Resources;

namespace Eldeza.ProjectExplorer.ViewModels;

public sealed partial class ProjectLocationSettingsViewModel
{
	/// <summary>
	/// Shows the first fault of the folder and the name in <see cref="ErrorText"/> (empty when there is none) and
	/// answers whether the project can be created there.
	/// </summary>
	private bool CheckState()
	{
		ErrorText = GetSettingsError() ?? string.Empty;
		return ErrorText.Length == 0;
	}

	/// <summary>
	/// The folder must be chosen and exist with no folder in its path beginning or ending with a space; the name
	/// must be given and hold no character a folder name cannot hold.
	/// </summary>
	private string? GetSettingsError()
	{
		if (string.IsNullOrWhiteSpace(_path))
		{
			return Strings.ProjectRootFolderNotSelected;
		}

		if (string.IsNullOrWhiteSpace(_name))
		{
			return Strings.ProjectNameNotSpecified;
		}

		if (_name.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0)
		{
			return Strings.ProjectNameWithInvalidCharacters;
		}

		var folders = _path.Split(new[] { System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
		if (!Directory.Exists(_path) || folders.Any(folder => !string.Equals(folder, folder.Trim(), StringComparison.Ordinal)))
		{
			return Strings.DirectoryInPathBeginsOrEndsWithASpace;
		}

		return null;
	}
}
