/*
 * Fallible repository command that sends a joint-element connection and a length to preserve from
 * a boundary, and expects a ConnectionForJointElement back. Both inputs are stored unchanged.
 */
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Pipe.Events;

public sealed class GetRelocatedToNearestBoundaryIfStraightElementEndpointCommand :
    IFallibleRepositoryCommand<ConnectionForJointElement>
{
    public GetRelocatedToNearestBoundaryIfStraightElementEndpointCommand(ConnectionForJointElement connection, Length preservedDistanceToBoundary)
    {
        // Both guards run before any assignment, so a null argument throws before the command
        // holds any state.
        Guard.ThrowIf.Argument.IsNull(connection, nameof(connection));
        Guard.ThrowIf.Argument.IsNull(preservedDistanceToBoundary, nameof(preservedDistanceToBoundary));

        Connection = connection;
        PreservedDistanceToBoundary = preservedDistanceToBoundary;
    }

    public ConnectionForJointElement Connection { get; }

    public Length PreservedDistanceToBoundary { get; }

    public string Name => Resources.Strings.GetRelocatedToNearestBoundaryIfStraightElementEndpointCommand;
}
