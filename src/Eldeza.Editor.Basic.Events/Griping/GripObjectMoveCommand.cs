/*
 * Batches the grip-driven moves of several objects into one fallible command, each move described
 * by a GripSpaceObjectMovedEventArgs.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.Editor.Basic.Events.Griping;

public sealed class GripObjectMoveCommand : IFallibleRepositoryCommand<EmptyOutput>
{
    public GripObjectMoveCommand(ConstantList<GripSpaceObjectMovedEventArgs> gripEvents)
    {
        // The list is validated through its IsValid flag with the struct-initialization guard
        // instead of a null check.
        ThrowIf.Argument.IsStructNotInitialized(gripEvents.IsValid);
        
        GripEvents = gripEvents;
    }

    public ConstantList<GripSpaceObjectMovedEventArgs> GripEvents { get; }
    
    public string Name
    {
        get { return Strings.ObjectGripMoveCommand; }
    }
}
