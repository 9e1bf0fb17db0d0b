/*
 * Repository command asking for TraceConnectionPointParameters of a trace at a target position,
 * with an optional second candidate position. The constructor keeps the alternative only when it
 * differs from the target by more than Meter.Epsilon. AlternativeTargetPosition is therefore
 * either null or a distinct point.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.InternationalSystemOfUnits;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Pipe.Events;

public sealed class GetTraceConnectionPointParametersCommand : IRepositoryCommand<TraceConnectionPointParameters>
{
    public GetTraceConnectionPointParametersCommand(
        ProductInstanceId traceId,
        Position3D targetPosition,
        Position3D? alternativeTargetPosition
    )
    {
        TraceId = traceId;
        TargetPosition = targetPosition;

        // Example: a target of (1,0,0) with the same point as the alternative leaves
        // AlternativeTargetPosition null. An alternative at (2,0,0) is kept.
        if (alternativeTargetPosition is not null &&
            !alternativeTargetPosition.Value.Equals(
                ref targetPosition,
                Meter.Epsilon
            )
        )
        {
            AlternativeTargetPosition = alternativeTargetPosition;
        }
    }

    public ProductInstanceId TraceId { get; }

    public Position3D TargetPosition { get; }

    public Position3D? AlternativeTargetPosition { get; }

    public string Name => Resources.Strings.GetTraceConnectionPointParametersCommand;
}
