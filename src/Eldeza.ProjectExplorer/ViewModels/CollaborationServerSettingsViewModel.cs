using Eldeza.CollaborationClient;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.Guard;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// Модель представления окна задания настроек соединения с сервером совместной работы.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
public sealed partial class CollaborationServerSettingsViewModel : ICollaborationServerSettingsViewModel, INotifyPropertyChanged
{
	/// <summary>
	/// Connecting clears validity while a request runs. Failed is the start state, before any
	/// server address has been entered.
	/// </summary>
	private enum ServerConnectionState
	{
		Connecting,
		Connected,
		Failed,
	}

	private readonly ICollaborationProjectClient _collaborationProjectClient;
	private readonly Func<string> _projectNameProvider;

	private bool _allSettingsCorrect;
	private string _remoteProjectName = string.Empty;
	private string _serverUrl = string.Empty;
	private ServerConnectionState _serverConnectionState = ServerConnectionState.Failed;
	private IReadOnlyList<string> _remoteServerProjects = Array.Empty<string>();
	/// <summary>
	/// A new project is the default choice, so the remote name field starts read-only.
	/// </summary>
	private bool _createNewCollaborationProject = true;
	private string _serverErrorText = string.Empty;
	private int _loadRequestVersion;

	/// <summary>
	/// Инициализирует экземпляр объекта класса <see cref="CollaborationServerSettingsViewModel"/>.
	/// </summary>
	/// <param name="collaborationProjectClient">Клиент совместного проектирования.</param>
	/// <param name="projectNameProvider">Функция получения наименования проекта.</param>
	/// <exception cref="ArgumentNullException">Параметр <paramref name="collaborationProjectClient"/>
	/// содержит пустую ссылку.
	/// -или-
	/// Параметр <paramref name="projectNameProvider"/> содержит пустую ссылку.
	/// </exception>
	public CollaborationServerSettingsViewModel(ICollaborationProjectClient collaborationProjectClient, Func<string> projectNameProvider)
	{
		Guard.ThrowIf.Argument.IsNull(collaborationProjectClient);
		Guard.ThrowIf.Argument.IsNull(projectNameProvider);

		_collaborationProjectClient = collaborationProjectClient;
		_projectNameProvider = projectNameProvider;
	}

	/// <summary>
	/// Возвращает значение, показывающее что все настройки корректны.
	/// </summary>
	public bool AllSettingsCorrect
	{
		get => _allSettingsCorrect;
		private set
		{
			_allSettingsCorrect = value;
			OnPropertyChanged();
		}
	}

	/// <summary>
	/// Возвращает текст ошибки в случае если сервер недоступен.
	/// </summary>
	public string ServerErrorText
	{
		get => _serverErrorText;
		private set
		{
			_serverErrorText = value;
			OnPropertyChanged();
		}
	}

	/// <summary>
	/// Возвращает или задает адрес сервера совместной работы.
	/// </summary>
	/// <exception cref="ArgumentNullException">Присваиваемое значение содержит пустую ссылку.</exception>
	public string ServerUrl
	{
		get => _serverUrl;
		set
		{
			Guard.ThrowIf.Argument.IsNull(value);

			_serverUrl = value;
			OnPropertyChanged();

#pragma warning disable CA1806 // подразумеваем ситуацию когда сервер пуст или недоступен - обработка в методе
			// Every assignment of the address starts a new load without awaiting it. Results of an
			// earlier request that finishes later are ignored.
			LoadAvailableProjects();
#pragma warning restore CA1806 // подразумеваем ситуацию когда сервер пуст или недоступен - обработка в методе
		}
	}

	/// <summary>
	/// Возвращает или задает имя удаленного проекта.
	/// </summary>
	public string RemoteProjectName
	{
		get => _remoteProjectName;
		set
		{
			_remoteProjectName = value;
			// Validity is recomputed before the change notification, so bindings see the updated
			// AllSettingsCorrect first.
			AllSettingsCorrect = CheckState();
			OnPropertyChanged();
		}
	}

	/// <summary>
	/// Возвращает или задает значение, показывающее, что будет создан новый проект для совместной работы.
	/// </summary>
	public bool CreateNewCollaborationProject
	{
		get => _createNewCollaborationProject;
		set
		{
			_createNewCollaborationProject = value;
			// Choosing a new project fills the name from the provider. Choosing an existing
			// project assigns null, which clears the name until a list item is picked.
			RemoteProjectName = _createNewCollaborationProject ? _projectNameProvider() : null!;
			AllSettingsCorrect = CheckState();
			OnPropertyChanged();
		}
	}

	/// <summary>
	/// Возвращает список проектов доступных на сервере.
	/// </summary>
	public IReadOnlyList<string> RemoteServerProjects
	{
		get => _remoteServerProjects;
		private set
		{
			_remoteServerProjects = value;
			OnPropertyChanged();
		}
	}

	/// <summary>
	/// Данное событие происходит при изменении значения свойства любого компонента пользовательского интерфейса.
	/// </summary>
	public event PropertyChangedEventHandler? PropertyChanged;

	/// <summary>
	/// This method is async void, so every exception must be caught inside it. The finally block
	/// always recomputes validity.
	/// </summary>
	private async void LoadAvailableProjects()
	{
		int requestVersion = ++_loadRequestVersion;
		try
		{
			// The old list is cleared and the state set to Connecting before the await, so stale
			// projects cannot be chosen while the request runs.
			RemoteServerProjects = Array.Empty<string>();
			_serverConnectionState = ServerConnectionState.Connecting;
			AllSettingsCorrect = CheckState();

			IReadOnlyList<string> remoteProjects =
				await _collaborationProjectClient.GetProjectsAsync(ServerUrl, CancellationToken.None).ConfigureAwait(true);

			if (requestVersion != _loadRequestVersion)
			{
				return;
			}

			RemoteServerProjects = new List<string>(remoteProjects);
			_serverConnectionState = ServerConnectionState.Connected;
		}
		catch
		{
			// Any failure, including an unreachable server, leaves the list empty and the state
			// Failed.
			if (requestVersion == _loadRequestVersion)
			{
				_serverConnectionState = ServerConnectionState.Failed;
			}
		}
		finally
		{
			AllSettingsCorrect = CheckState();
		}
	}

	private void OnPropertyChanged([CallerMemberName] string? propertyName = null) =>
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
}
