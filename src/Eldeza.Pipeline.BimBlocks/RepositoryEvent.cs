/*
 * Bundles an event's arguments with a target type in one immutable value.
 */
namespace Eldeza.Pipeline.BimBlocks
{
    public readonly record struct RepositoryEvent(EventArgs EventArgs, Type TargetType);
}
