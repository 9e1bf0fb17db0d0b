using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ImportToProject.Visualization;

/// <summary>
/// Asks the user for a repository file to import from.
/// </summary>
public interface IRepositoryFileSelector
{
	/// <summary>
	/// Returns false when no file is chosen.
	/// </summary>
	bool TryGetRepositoryFile(string initialDirectory, [MaybeNullWhen(false)] out string repositoryFileName);
}
