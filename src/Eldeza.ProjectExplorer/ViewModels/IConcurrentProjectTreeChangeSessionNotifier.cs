using System;

namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// Tells when the first of the project tree's change sessions begins and when the last one ends.
/// </summary>
public interface IConcurrentProjectTreeChangeSessionNotifier
{
	event EventHandler? ChangeSessionBegan;

	event EventHandler? ChangeSessionEnded;
}
