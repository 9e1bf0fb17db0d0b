/*
 * Lets the user point a repository at a collaboration server from its context menu. ExecuteAsync
 * reads the current configuration from the client repository. SetNewConfiguration then shows a
 * modal settings dialog prefilled from it, optionally creates the remote project on the server
 * behind a progress bar, and stores the chosen server URL. Only when all of that succeeds is a
 * SetServerConfigurationCommand sent through the commands client. The work runs synchronously, so
 * the returned task is already completed.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Collaboration.Server.Shared;
using Eldeza.CollaborationClient;
using Eldeza.Container;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Core.Wpf;
using Eldeza.Infrastructure.Model.UserData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ProjectExplorer.Resources;
using Eldeza.ProjectExplorer.UserData;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.ProjectExplorer.Views;
using Eldeza.RepositoryCommands.Client;
using Eldeza.RepositoryCommands.VCS;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

[ContextMenuCommand(typeof(SetupCollaborationServerCommandDescriptor), typeof(IProjectLifetimeTag))]
public sealed class SetupCollaborationServerCommandExecutor : ProjectExplorerTreeItemContextMenuCommandExecutor<RepositoryItem>
{
    private readonly ICollaborationProjectClient _collaborationProjectClient;
    private readonly ILifetime _lifetime;
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IConcurrentClientRepository _clientRepository;
    private readonly IConcurrentUserDataManager _userDataManager;

    private readonly IFactory<Func<string>, ICollaborationServerSettingsViewModel> _viewModelFactory;
    private readonly IModalWindowService _modalWindowService;
    private readonly IProjectConfiguration _projectConfiguration;

    public SetupCollaborationServerCommandExecutor(ICollaborationProjectClient collaborationProjectClient,
        ILifetime lifetime,
        IFactory<Func<string>, ICollaborationServerSettingsViewModel> viewModelFactory,
        IModalWindowService modalWindowService, IConcurrentRepositoryCommandsClient commandsClient,
        IConcurrentClientRepository clientRepository, IConcurrentUserDataManager userDataManager, IProjectConfiguration projectConfiguration)
    {
        Guard.ThrowIf.Argument.IsNull(userDataManager);
        Guard.ThrowIf.Argument.IsNull(clientRepository);
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        Guard.ThrowIf.Argument.IsNull(collaborationProjectClient);
        Guard.ThrowIf.Argument.IsNull(viewModelFactory);
        Guard.ThrowIf.Argument.IsNull(lifetime);
        Guard.ThrowIf.Argument.IsNull(modalWindowService);
        Guard.ThrowIf.Argument.IsNull(projectConfiguration);

        _collaborationProjectClient = collaborationProjectClient;
        _lifetime = lifetime;
        _viewModelFactory = viewModelFactory;
        _modalWindowService = modalWindowService;
        _commandsClient = commandsClient;
        _clientRepository = clientRepository;
        _userDataManager = userDataManager;
        _projectConfiguration = projectConfiguration;
    }

    protected override bool CanExecute(RepositoryItem item)
    {
        // The command is offered for every repository item; no state is checked.
        return true;
    }

    protected override Task ExecuteAsync(RepositoryItem item)
    {
        var oldConfiguration = _clientRepository.GetVCSData().Configuration;
        
        // Cancelling the dialog or a failed project creation returns here, and the server
        // configuration is left untouched.
        if (!SetNewConfiguration(oldConfiguration, out var newConfiguration))
        {
            return Task.CompletedTask;
        }
        
        _commandsClient.SendCommand(new SetServerConfigurationCommand(newConfiguration));

        return Task.CompletedTask;
    }

    /// <summary>
    /// Returns true with newConfiguration set only after the dialog was confirmed and, if a new
    /// remote project was requested, the server created it. On any false return newConfiguration
    /// stays null.
    /// </summary>
    private bool SetNewConfiguration(ICollaborationProjectConfiguration oldConfiguration,
        [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)]
        out ICollaborationProjectConfiguration? newConfiguration)
    {
        newConfiguration = null;

        CollaborationProjectConfiguration tempConfiguration;

        // The inner lifetime scopes the view model and is disposed once the dialog closes, before
        // any server call is made.
        using (var innerLifetime = _lifetime.CreateLifetime())
        {
            // The view model gets the same name callback used below, so both derive the default
            // name from the project location.
            var viewModel = _viewModelFactory.Create(innerLifetime, GetNewCollaborationProjectName);

            viewModel.CreateNewCollaborationProject = oldConfiguration.CreateNewRemoteProject;
            // Example: with CreateNewRemoteProject set and a project located at …/Bridge.proj, the
            // name field starts as "Bridge". Otherwise the stored remote name is kept.
            viewModel.RemoteProjectName = viewModel.CreateNewCollaborationProject
                ? GetNewCollaborationProjectName()
                : oldConfiguration.RemoteProjectName;
            // A blank or whitespace-only stored URL falls back to the user's saved default server
            // URL.
            viewModel.ServerUrl = string.IsNullOrWhiteSpace(oldConfiguration.ServerUrl)
                ? _userDataManager.GetDefaultServerUrl()
                : oldConfiguration.ServerUrl;

            var window = new SetupCollaborationServerConfigurationWindow(viewModel);

            var result = _modalWindowService.ShowDialogOnOwner(window);

            // Any result other than true, including null, counts as a cancel.
            if (result != true)
            {
                return false;
            }

            tempConfiguration = new CollaborationProjectConfiguration(viewModel.CreateNewCollaborationProject,
                viewModel.ServerUrl, viewModel.RemoteProjectName);
        }

        if (tempConfiguration.CreateNewRemoteProject)
        {
            string? error = null;
            
            // The lambda captures error, so after a failed run it holds the server's error
            // description, which the message box then shows.
            if (!_modalWindowService.InvokeWithProgressBar(() => CreateNewProject(tempConfiguration, out error),
                    Strings.CreatingNewProjectOnServer))
            {
                _modalWindowService.ShowMessageBox(error!);
                return false;
            }
        }

        // The default URL is saved only after a successful setup, so cancelled or failed attempts
        // leave the user's default unchanged.
        _userDataManager.SetDefaultServerUrl(tempConfiguration.ServerUrl);

        newConfiguration = tempConfiguration;

        return true;
    }

    private bool CreateNewProject(CollaborationProjectConfiguration projectConfiguration,
        [System.Diagnostics.CodeAnalysis.MaybeNullWhen(true)] out string error)
    {
        error = null;
        
        try
        {
            // Running the async call on the thread pool and blocking on it keeps its continuations
            // off the caller's synchronization context. Calling GetResult directly on a UI thread
            // could deadlock on that context.
            Task
                .Run(() => _collaborationProjectClient.CreateProjectAsync(projectConfiguration.ServerUrl,
                    projectConfiguration.RemoteProjectName, CancellationToken.None)).GetAwaiter().GetResult();

            return true;
        }
        catch (ServerApiException e)
        {
            error = e.ErrorDescription;
        }

        return false;
    }

    private string GetNewCollaborationProjectName()
    {
        return Path.GetFileNameWithoutExtension(_projectConfiguration.ProjectLocation.FullPath);
    }
}
