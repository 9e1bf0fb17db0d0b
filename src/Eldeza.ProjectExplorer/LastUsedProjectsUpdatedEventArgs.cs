using System;

namespace Eldeza.ProjectExplorer;

/// <summary>
/// Raised when the list of recent projects in the user data has changed.
/// </summary>
public sealed class LastUsedProjectsUpdatedEventArgs : EventArgs
{
}
