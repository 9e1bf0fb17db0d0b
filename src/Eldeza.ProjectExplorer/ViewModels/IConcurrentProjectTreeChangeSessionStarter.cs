using System;

namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// Begins a session of changes to the project tree; the session ends when the returned cookie is disposed.
/// </summary>
public interface IConcurrentProjectTreeChangeSessionStarter
{
	IDisposable BeginChangeSession();
}
