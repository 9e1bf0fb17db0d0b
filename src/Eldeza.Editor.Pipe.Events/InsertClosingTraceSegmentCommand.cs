/*
 * Fallible repository command with EmptyOutput that inserts the closing segment of a trace. It
 * takes the same trace id, axis, connection points and whitelist as
 * GetClosingTraceSegmentConnectionsCommand, so both can be built from one set of inputs. It adds
 * the product, the view, the system and construction, and an optional end joint element id. The
 * constructor validates the required inputs and stores all of them unchanged.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Guard;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Pipe.Events;

public sealed class InsertClosingTraceSegmentCommand : IFallibleRepositoryCommand<EmptyOutput>
{
    public InsertClosingTraceSegmentCommand(
        ModelId productId,
        ViewId viewId,
        JointElementProductsWhitelist jointElementProductsWhitelist,
        TraceConnectionPointParameters? previousTraceConnection,
        TraceConnectionPointParameters endTraceConnection,
        ModelId traceToInsertId,
        TraceAxisPlacement traceAxis,
        TraceSystemAndConstruction systemAndConstruction,
        ModelId? endJointElementId
    )
    {
        // Only the end connection and the whitelist must be non-null. previousTraceConnection and
        // endJointElementId are nullable and pass through unchecked.
        Guard.ThrowIf.Argument.IsNull(endTraceConnection, nameof(endTraceConnection));
        Guard.ThrowIf.Argument.IsNull(jointElementProductsWhitelist, nameof(jointElementProductsWhitelist));
        // Both structs are checked through IsInitialized because a default value would otherwise
        // pass unnoticed.
        Guard.ThrowIf.Argument.IsStructNotInitialized(traceAxis.IsInitialized, nameof(traceAxis));
        Guard.ThrowIf.Argument.IsStructNotInitialized(systemAndConstruction.IsInitialized, nameof(systemAndConstruction));

        ProductId = productId;
        ViewId = viewId;
        JointElementProductsWhitelist = jointElementProductsWhitelist;
        PreviousTraceConnection = previousTraceConnection;
        EndTraceConnection = endTraceConnection;
        TraceToInsertId = traceToInsertId;
        TraceAxis = traceAxis;
        SystemAndConstruction = systemAndConstruction;
        EndJointElementId = endJointElementId;
    }

    public ModelId ProductId { get; }

    public ViewId ViewId { get; }

    public JointElementProductsWhitelist JointElementProductsWhitelist { get; }

    public TraceConnectionPointParameters? PreviousTraceConnection { get; }

    public TraceConnectionPointParameters EndTraceConnection { get; }

    public ModelId TraceToInsertId { get; }

    public TraceAxisPlacement TraceAxis { get; }

    public TraceSystemAndConstruction SystemAndConstruction { get; }

    /// <summary>
    /// Null when no end joint element is supplied; unlike the other ids, this one is optional.
    /// </summary>
    public ModelId? EndJointElementId { get; }

    public string Name => Resources.Strings.InsertClosingTraceSegmentCommand;
}
