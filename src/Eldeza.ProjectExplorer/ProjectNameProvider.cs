/*
 * Proposes a name for a new project from a trimmed default name and a current name. When a path is
 * given, FileUtils.GetNewFolderName makes the final choice from that path and the corrected name.
 */
using System;
using Eldeza.Utils;

namespace Eldeza.ProjectExplorer;

public sealed class ProjectNameProvider
{
    private readonly string _trimmedDefaultName;

    public ProjectNameProvider(string defaultName)
    {
        Guard.ThrowIf.Argument.IsNull(defaultName, nameof(defaultName));
        _trimmedDefaultName = defaultName.Trim();
    }

    public string GetNewName(string? path, string? currentName)
    {
        var trimmedCurrentName = CorrectCurrentName(currentName);
        return path != null ? FileUtils.GetNewFolderName(path, trimmedCurrentName) : trimmedCurrentName;
    }

    /// <summary>
    /// A blank or null name gives the default. A trimmed name that starts with the default,
    /// compared case-sensitively, is cut back to the default. For example, with default Project, "
    /// Project 3 " becomes Project, while "My Project" is kept.
    /// </summary>
    private string CorrectCurrentName(string? currentName)
    {
        if (string.IsNullOrWhiteSpace(currentName))
        {
            return _trimmedDefaultName;
        }

        var trimmedCurrentName = currentName!.Trim();
        return RemoveAnySuffixIfStartsWithDefaultName(trimmedCurrentName);
    }

    private string RemoveAnySuffixIfStartsWithDefaultName(string trimmedCurrentName)
    {
        return trimmedCurrentName.StartsWith(_trimmedDefaultName, StringComparison.Ordinal)
            ? _trimmedDefaultName
            : trimmedCurrentName;
    }
}
