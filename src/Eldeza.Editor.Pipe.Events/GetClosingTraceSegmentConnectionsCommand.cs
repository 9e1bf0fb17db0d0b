/*
 * Immutable, fallible repository command whose output is the ClosingTraceSegmentConnectionsData
 * for a trace segment about to be inserted. It bundles the trace id, its axis placement, the
 * connection points before and at the end of the segment, and the whitelist of allowed joint
 * element products. The constructor only validates and stores these; the lookup itself happens
 * wherever the command is executed.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Guard;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Pipe.Events;

public sealed class GetClosingTraceSegmentConnectionsCommand :
    IFallibleRepositoryCommand<ClosingTraceSegmentConnectionsData>
{
    public GetClosingTraceSegmentConnectionsCommand(
        ModelId traceToInsertId,
        TraceAxisPlacement traceAxis,
        TraceConnectionPointParameters previousTraceConnection,
        TraceConnectionPointParameters endTraceConnection,
        JointElementProductsWhitelist jointElementProductsWhitelist
    )
    {
        // TraceAxisPlacement is a struct and can't be null, so a default value is caught through
        // IsInitialized instead.
        Guard.ThrowIf.Argument.IsStructNotInitialized(traceAxis.IsInitialized, nameof(traceAxis));
        Guard.ThrowIf.Argument.IsNull(endTraceConnection, nameof(endTraceConnection));
        Guard.ThrowIf.Argument.IsNull(jointElementProductsWhitelist, nameof(jointElementProductsWhitelist));

        TraceToInsertId = traceToInsertId;
        TraceAxis = traceAxis;
        // previousTraceConnection has no guard and may be null, which matches the nullable
        // property; the end connection is required.
        PreviousTraceConnection = previousTraceConnection;
        EndTraceConnection = endTraceConnection;
        JointElementProductsWhitelist = jointElementProductsWhitelist;
    }

    public ModelId TraceToInsertId { get; }

    public TraceAxisPlacement TraceAxis { get; }

    public TraceConnectionPointParameters? PreviousTraceConnection { get; }

    public TraceConnectionPointParameters EndTraceConnection { get; }

    public JointElementProductsWhitelist JointElementProductsWhitelist { get; }

    /// <summary>
    /// The name is read from the Resources.Strings table rather than built from the command's data.
    /// </summary>
    public string Name => Resources.Strings.GetClosingTraceSegmentConnectionsCommand;
}
