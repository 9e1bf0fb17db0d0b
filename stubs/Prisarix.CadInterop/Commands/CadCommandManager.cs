// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's command table.
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Commands
{
    /// <summary>
    /// The commands the host knows, by group and name; a name is taken once, and removal matches by
    /// group and name. Typing a name runs its command.
    /// </summary>
    public sealed class CadCommandManager
    {
        private readonly Dictionary<(string Group, string Name), ICadCommand> _commands = new();
        private readonly object _syncRoot = new();

        public IReadOnlyCollection<ICadCommand> Commands
        {
            get
            {
                lock (_syncRoot)
                {
                    return _commands.Values.ToList();
                }
            }
        }

        public void AddCadCommand(SessionCadCommand command) => Add(command);

        public void AddCadCommand(ModalCadCommand command) => Add(command);

        public bool RemoveCadCommand(SessionCadCommand command) => Remove(command);

        public bool RemoveCadCommand(ModalCadCommand command) => Remove(command);

        /// <summary>
        /// Runs the named command as the host does when the user types it: a session command with the
        /// environment, a document command with the environment and the given document.
        /// </summary>
        public void Invoke(string group, string name, CadEnvironment environment, CadDocumentCookie? document)
        {
            ICadCommand? command;
            lock (_syncRoot)
            {
                _commands.TryGetValue((group, name), out command);
            }

            switch (command)
            {
                case SessionCadCommand sessionCommand:
                    sessionCommand.Action(environment);
                    break;
                case ModalCadCommand modalCommand:
                    modalCommand.Action(environment, document ?? throw new InvalidOperationException($"The command {group}.{name} needs an open document."));
                    break;
                default:
                    throw new InvalidOperationException($"Unknown command {group}.{name}.");
            }
        }

        private void Add(ICadCommand command)
        {
            ArgumentNullException.ThrowIfNull(command);
            lock (_syncRoot)
            {
                if (!_commands.TryAdd((command.Group, command.Name), command))
                {
                    throw new InvalidOperationException($"The command {command.Group}.{command.Name} is already defined.");
                }
            }
        }

        private bool Remove(ICadCommand command)
        {
            ArgumentNullException.ThrowIfNull(command);
            lock (_syncRoot)
            {
                return _commands.Remove((command.Group, command.Name));
            }
        }
    }
}
