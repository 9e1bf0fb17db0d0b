// Stand-in for the CAD host's interop library (Prisarix.CadInterop): an application (session) command.
using System;

namespace Prisarix.CadInterop.Commands
{
    /// <summary>
    /// A command that runs in the application context with the host environment.
    /// </summary>
    public sealed class SessionCadCommand : ICadCommand
    {
        public SessionCadCommand(string group, string name, string description, SessionCadCommandType type, Action<CadEnvironment> action)
        {
            Group = group ?? throw new ArgumentNullException(nameof(group));
            Name = name ?? throw new ArgumentNullException(nameof(name));
            Description = description ?? throw new ArgumentNullException(nameof(description));
            Type = type;
            Action = action ?? throw new ArgumentNullException(nameof(action));
        }

        public string Group { get; }

        public string Name { get; }

        public string Description { get; }

        public SessionCadCommandType Type { get; }

        public Action<CadEnvironment> Action { get; }

        public override string ToString() => $"{Group}.{Name}";
    }
}
