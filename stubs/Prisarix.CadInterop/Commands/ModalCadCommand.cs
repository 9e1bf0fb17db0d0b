// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a document (modal) command.
using System;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Commands
{
    /// <summary>
    /// A command that runs in a document with the host environment and that document.
    /// </summary>
    public sealed class ModalCadCommand : ICadCommand
    {
        public ModalCadCommand(string group, string name, string description, ModalCadCommandType type, Action<CadEnvironment, CadDocumentCookie> action)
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

        public ModalCadCommandType Type { get; }

        public Action<CadEnvironment, CadDocumentCookie> Action { get; }

        public override string ToString() => $"{Group}.{Name}";
    }
}
