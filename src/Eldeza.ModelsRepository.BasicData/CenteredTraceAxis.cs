/*
 * Keeps a trace's connection point parameters together with a matching list of just their
 * positions. The two lists run in parallel: Axis[i] is the position of
 * ConnectionPointParameters[i]. Empty starts with no points.
 */
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData;

public sealed class CenteredTraceAxis
{
    public static readonly CenteredTraceAxis Empty = new(Array.Empty<ConnectionPointParameters>());

    public CenteredTraceAxis(IReadOnlyList<ConnectionPointParameters> connectionPointParameters)
    {
        Guard.ThrowIf.Argument.IsNull(connectionPointParameters, "connectionPointParameters");
        // ToList takes the positions at construction time, while the parameter list itself is
        // stored as passed in.
        Axis = connectionPointParameters.Select(parameters => parameters.Position).ToList();
        ConnectionPointParameters = connectionPointParameters;
    }

    public IReadOnlyList<Position3D> Axis { get; }
    public IReadOnlyList<ConnectionPointParameters> ConnectionPointParameters { get; }
}
