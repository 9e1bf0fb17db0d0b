/*
 * Fallible repository command that inserts a further trace segment and expects
 * InsertedTraceSegmentData back. It differs from InsertClosingTraceSegmentCommand by having no end
 * connection and no end joint element id. The TraceConnectionPointParameters in its output has the
 * same type as PreviousTraceConnection, the input this command and the closing command take.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Guard;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Pipe.Events;

public sealed class InsertNextTraceSegmentCommand : IFallibleRepositoryCommand<InsertedTraceSegmentData>
{
    public InsertNextTraceSegmentCommand(
        ModelId productId,
        ViewId viewId,
        JointElementProductsWhitelist jointElementProductsWhitelist,
        TraceConnectionPointParameters? previousTraceConnection,
        ModelId traceToInsertId,
        TraceAxisPlacement traceAxis,
        TraceSystemAndConstruction systemAndConstruction
    )
    {
        // The whitelist and both structs are validated. previousTraceConnection, productId and
        // viewId are not.
        Guard.ThrowIf.Argument.IsNull(jointElementProductsWhitelist, nameof(jointElementProductsWhitelist));
        Guard.ThrowIf.Argument.IsStructNotInitialized(traceAxis.IsInitialized, nameof(traceAxis));
        Guard.ThrowIf.Argument.IsStructNotInitialized(systemAndConstruction.IsInitialized, nameof(systemAndConstruction));

        ProductId = productId;
        ViewId = viewId;
        JointElementProductsWhitelist = jointElementProductsWhitelist;
        // May be null; no guard runs on it.
        PreviousTraceConnection = previousTraceConnection;
        TraceToInsertId = traceToInsertId;
        TraceAxis = traceAxis;
        SystemAndConstruction = systemAndConstruction;
    }

    public ModelId ProductId { get; }

    public ViewId ViewId { get; }

    public JointElementProductsWhitelist JointElementProductsWhitelist { get; }

    public TraceConnectionPointParameters? PreviousTraceConnection { get; }

    public ModelId TraceToInsertId { get; }

    public TraceAxisPlacement TraceAxis { get; }

    public TraceSystemAndConstruction SystemAndConstruction { get; }

    public string Name => Resources.Strings.InsertNextTraceSegmentCommand;
}
