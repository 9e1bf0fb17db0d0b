/*
 * Builds the menu of recently opened projects from the user data manager, turning each stored path
 * into a context menu item bound to a command that opens that existing project. The constructor
 * loads the list once. Each later last-used-projects-updated event rebuilds it. All item commands
 * are created inside one nested lifetime. A reload disposes that lifetime and creates a fresh one
 * before building the new items, so the previous items' commands are released together. Disposing
 * the view model disposes whichever nested lifetime is current.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Infrastructure.Model.UserData;
using Eldeza.ProjectExplorer.ViewModels.Commands;
using Eldeza.ProjectExplorer.UserData;
using Eldeza.Windows.Input.ContextMenu;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using Prisarix.Scaffolding;
using IReadOnlyList = System.Collections.Generic.IReadOnlyList<Eldeza.Windows.Input.ContextMenu.ContextMenuItem>;

namespace Eldeza.ProjectExplorer.ViewModels
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentLastUsedProjectsViewModel :
        BaseDisposable,
        IConcurrentLastUsedProjectsViewModel,
        IConcurrentEventSubscriber<object, LastUsedProjectsUpdatedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>
    {
        private readonly ILifetime _lifetime;
        private readonly IFactory<IProjectConfiguration, IOpenProjectCommand> _openProjectCommandFactory;
        private readonly IConcurrentUserDataManager _userDataManager;
        /// <summary>
        /// Owns the commands of the current menu items only; it is replaced on each reload and
        /// disposed in FreeManagedResources.
        /// </summary>
        private INestedLifetime _menuItemCommandsLifetime;
        /// <summary>
        /// Starts as an empty array so Projects is never null, though the constructor replaces it
        /// at once.
        /// </summary>
        private IReadOnlyList _projects = System.Array.Empty<ContextMenuItem>();

        public ConcurrentLastUsedProjectsViewModel(ILifetime lifetime, IFactory<IProjectConfiguration, IOpenProjectCommand> openProjectCommandFactory, IConcurrentUserDataManager userDataManager)
        {
            Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));
            Guard.ThrowIf.Argument.IsNull(openProjectCommandFactory, nameof(openProjectCommandFactory));
            Guard.ThrowIf.Argument.IsNull(userDataManager, nameof(userDataManager));

            _lifetime = lifetime;
            _openProjectCommandFactory = openProjectCommandFactory;
            _userDataManager = userDataManager;

            // Must exist before LoadLastUsedProjects runs, because CreateLastUsedProjectItem
            // passes this lifetime to the command factory.
            _menuItemCommandsLifetime = _lifetime.CreateLifetime();

            LoadLastUsedProjects();
        }

        public IReadOnlyList Projects
        {
            get => _projects;
            // The list is always replaced as a whole rather than edited, so raising
            // PropertyChanged here is what makes bound views pick up a reload.
            private set
            {
                _projects = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Rebuilds the menu synchronously and then returns a completed task; the event data is not
        /// read.
        /// </summary>
        public Task OnRaise(EventPack<LastUsedProjectsUpdatedEventArgs> pack)
        {
            ReloadLastUsedProjects();
            return Task.CompletedTask;
        }

        protected override void FreeManagedResources()
        {
            _menuItemCommandsLifetime.Dispose();
        }

        private void LoadLastUsedProjects()
        {
            LimitedList<string> paths = _userDataManager.GetLastOpenedProjects();
            // Capacity is preset to the stored path count, since each path yields exactly one
            // item.
            var projects = new List<ContextMenuItem>(paths.Count);

            foreach (string path in paths.ToReadOnly())
            {
                projects.Add(CreateLastUsedProjectItem(path));
            }

            Projects = projects;
        }

        private void ReloadLastUsedProjects()
        {
            // The old lifetime is disposed first so the previous items' commands are released
            // before new ones are created under the replacement lifetime.
            _menuItemCommandsLifetime.Dispose();
            _menuItemCommandsLifetime = _lifetime.CreateLifetime();

            LoadLastUsedProjects();
        }

        private ContextMenuItem CreateLastUsedProjectItem(string path)
        {
            // A menu entry opens the existing project at the path, without collaboration settings.
            ProjectConfiguration projectConfiguration = new(openExisting: true, fullPath: path);

            // Each command is tied to the current nested lifetime and ends with it on the next
            // reload or on disposal.
            IOpenProjectCommand openProjectCommand = _openProjectCommandFactory.Create(_menuItemCommandsLifetime, projectConfiguration);
            return new ContextMenuItem(path, openProjectCommand);
        }

        private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            // CallerMemberName supplies the name of the calling property, here "Projects".
            PropertyChanged?.Invoke(this, new(propertyName));
        }

        public event PropertyChangedEventHandler? PropertyChanged;
    }
}
