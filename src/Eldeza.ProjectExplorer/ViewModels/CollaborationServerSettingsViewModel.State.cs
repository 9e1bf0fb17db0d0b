using System;
using System.Linq;
using Eldeza.ProjectExplorer.Resources;

namespace Eldeza.ProjectExplorer.ViewModels;

public sealed partial class CollaborationServerSettingsViewModel
{
	/// <summary>
	/// Shows the first fault of the server and the remote project in <see cref="ServerErrorText"/> (empty when there
	/// is none) and answers whether the project can be created on the server or taken from it.
	/// </summary>
	private bool CheckState()
	{
		ServerErrorText = GetSettingsError() ?? string.Empty;
		return ServerErrorText.Length == 0;
	}

	/// <summary>
	/// The server must have answered with its projects; a new remote project needs a name the server does not hold,
	/// a taken one needs a project chosen from the server's.
	/// </summary>
	private string? GetSettingsError()
	{
		if (string.IsNullOrWhiteSpace(_serverUrl))
		{
			return Strings.ServerUrlIsNotDefined;
		}

		switch (_serverConnectionState)
		{
			case ServerConnectionState.Connecting:
				return Strings.ConnectingToTheServer;
			case ServerConnectionState.Failed:
				return Strings.CantConnectToTheServer;
		}

		if (_createNewCollaborationProject)
		{
			if (string.IsNullOrWhiteSpace(_remoteProjectName))
			{
				return Strings.ProjectNameNotSpecified;
			}

			return _remoteServerProjects.Contains(_remoteProjectName, StringComparer.Ordinal)
				? Strings.ProjectWithTheSameNameAlreadyExistsOnTheServer
				: null;
		}

		if (_remoteServerProjects.Count == 0)
		{
			return Strings.ThereAreNoProjectsToClone;
		}

		return string.IsNullOrWhiteSpace(_remoteProjectName) ? Strings.SelectAProjectForCloneFromTheList : null;
	}
}
