/*
 * Collects session and modal CAD commands keyed by group and name. On RegisterCommands it hands
 * the CAD command manager one wrapper per entry, and each wrapper's action looks up the current
 * entry every time it runs. Because of that lookup, a modal entry can be replaced after
 * registration and the new action takes effect without re-registering, while new keys are refused
 * once registration has happened. AddDescription reserves a modal key with a placeholder action
 * that publishes the ProjectNotOpenWarning notification, and RemoveCommand puts such a placeholder
 * back. A single lock guards both dictionaries and the registration flag.
 */
using Eldeza.CadCommands.Implementation.Exceptions;
using Eldeza.CadCommands.Implementation.Resources;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.Notification;
using Prisarix.CadInterop;
using Prisarix.CadInterop.Commands;

namespace Eldeza.CadCommands.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentCadCommandMapper : IConcurrentCadCommandMapper
    {
        private readonly IConcurrentEventPublisher _eventPublisher;
        /// <summary>
        /// Set by RegisterCommands; from then on ThrowIfRegistered refuses new keys and a second
        /// registration.
        /// </summary>
        private bool _isRegistered;
        private readonly object _syncRoot = new();
        /// <summary>
        /// Keys compare group and name ordinally, so a command object rebuilt with the same strings
        /// finds the existing entry.
        /// </summary>
        private readonly Dictionary<CadCommandDeclaration, SessionCadCommand> _sessionCommands = new();
        private readonly Dictionary<CadCommandDeclaration, ModalCadCommand> _modalCommands = new();

        public ConcurrentCadCommandMapper(IConcurrentEventPublisher eventPublisher)
        {
            Guard.ThrowIf.Argument.IsNull(eventPublisher);

            _eventPublisher = eventPublisher;
        }

        public void AddDescription(string group, string name, string description, ModalCadCommandType type)
        {
            Guard.ThrowIf.Argument.IsNull(description);
            Guard.ThrowIf.Argument.IsNull(group);
            Guard.ThrowIf.Argument.IsNull(name);

            lock (_syncRoot)
            {
                ThrowIfRegistered();

                var declaration = new CadCommandDeclaration(group: group, name: name);

                // A repeated description for the same key throws, unlike AddCommand, which
                // overwrites.
                if (_modalCommands.ContainsKey(declaration))
                {
                    throw new CommandAlreadyRegisteredException(name);
                }

                var command = CreateEmptyModalCadCommand(group, name, description, type);

                _modalCommands.Add(declaration, command);
            }
        }

        public void AddCommand(SessionCadCommand command)
        {
            Guard.ThrowIf.Argument.IsNull(command);

            lock (_syncRoot)
            {
                ThrowIfRegistered();

                var declaration = new CadCommandDeclaration(group: command.Group, name: command.Name);

                // The indexer lets a later session command with the same group and name replace an
                // earlier one before registration.
                _sessionCommands[declaration] = command;
            }
        }

        public void AddCommand(ModalCadCommand command)
        {
            Guard.ThrowIf.Argument.IsNull(command);

            var declaration = new CadCommandDeclaration(group: command.Group, name: command.Name);

            lock (_syncRoot)
            {
                // Only a key not yet present is checked against registration. Example: call
                // AddDescription("G", "N", ...), then RegisterCommands, then AddCommand with a G/N
                // modal command; the new command replaces the placeholder, and the next run of N
                // calls the new action through the registered wrapper.
                if (!_modalCommands.ContainsKey(declaration))
                {
                    ThrowIfRegistered();
                }

                _modalCommands[declaration] = command;
            }
        }

        public void RemoveCommand(ModalCadCommand command)
        {
            Guard.ThrowIf.Argument.IsNull(command);

            // The placeholder is rebuilt from the passed command's type and description; the
            // stored entry's fields are not read.
            string group = command.Group;
            string name = command.Name;
            var type = command.Type;
            string description = command.Description;
            var declaration = new CadCommandDeclaration(group, name);

            lock (_syncRoot)
            {
                // Removal does not check the registration flag, so it works both before and after
                // RegisterCommands.
                if (!_modalCommands.ContainsKey(declaration))
                {
                    throw new CommandNotRegisteredException(group, name);
                }

                var emptyCommand = CreateEmptyModalCadCommand(group, name, description, type);

                // The key stays in the dictionary, so a registered wrapper still finds an entry
                // and runs the placeholder.
                _modalCommands[declaration] = emptyCommand;
            }
        }

        public void RegisterCommands(CadCommandManager commandManager)
        {
            lock (_syncRoot)
            {
                ThrowIfRegistered();

                _isRegistered = true;

                foreach (var sessionCommand in _sessionCommands)
                {
                    var declaration = sessionCommand.Key;
                    var command = sessionCommand.Value;

                    // Group, name, description and type are copied from the entry at registration
                    // time; only the action is resolved per call by declaration.
                    var newCommand = new SessionCadCommand(
                        group: command.Group,
                        name: command.Name,
                        description: command.Description,
                        type: command.Type,
                        action: (environment) => _sessionCommands[declaration].Action(environment));

                    commandManager.AddCadCommand(newCommand);
                }

                foreach (var modalCommand in _modalCommands)
                {
                    var declaration = modalCommand.Key;
                    var command = modalCommand.Value;

                    var newCommand = new ModalCadCommand(
                        group: command.Group,
                        name: command.Name,
                        description: command.Description,
                        type: command.Type,
                        action: (environment, document) => _modalCommands[declaration].Action(environment, document));

                    commandManager.AddCadCommand(newCommand);
                }
            }
        }

        public void DeregisterCommands(CadCommandManager commandManager)
        {
            lock (_syncRoot)
            {
                foreach (var command in _sessionCommands.Values)
                {
                    commandManager.RemoveCadCommand(command);
                }

                foreach (var command in _modalCommands.Values)
                {
                    commandManager.RemoveCadCommand(command);
                }
            }
        }

        /// <summary>
        /// The placeholder ignores both action arguments and only publishes a warning notification.
        /// </summary>
        private ModalCadCommand CreateEmptyModalCadCommand(
            string group,
            string name,
            string description,
            ModalCadCommandType type) =>
                new ModalCadCommand(
                    group: group,
                    name: name,
                    description: description,
                    type: type,
                    action: (_, _) => _eventPublisher.PublishNotification(Strings.ProjectNotOpenWarning, NotificationLevel.Warning));

        /// <summary>
        /// Callers invoke this inside the lock, so the flag is read consistently with the
        /// dictionaries.
        /// </summary>
        private void ThrowIfRegistered()
        {
            if (_isRegistered)
            {
                throw new InvalidOperationException("Cad commands already registered. You cannot add new commands after registration.");
            }
        }
    }
}
