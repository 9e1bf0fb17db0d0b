/*
 * Carries a list of erase requests run as one fallible command with EmptyOutput. Entries may be
 * family, product-instance or template-leader requests, so one command can mix kinds.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Editor.Basic.Events.Erasing;

public sealed class EraseObjectsCommand : IFallibleRepositoryCommand<EmptyOutput>
{
    public EraseObjectsCommand(ConstantList<EraseEventArgs> eraseEvents)
    {
        // A default list throws; an initialized empty one passes.
        Guard.ThrowIf.Argument.IsStructNotInitialized(eraseEvents.IsValid, nameof(eraseEvents));
        EraseEvents = eraseEvents;
    }

    public ConstantList<EraseEventArgs> EraseEvents { get; }

    public string Name => Strings.EraseObjectsCommand;
}
