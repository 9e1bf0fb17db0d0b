/*
 * Saved state of the manual routing panel: the selected component, the point fixation type and its
 * value in meters, and two options whose defaults apply when nothing was saved.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TraceRouting.PointFixation;

namespace Eldeza.CadManualTraceRouting.Commands.UserData
{
    internal sealed class ManualTraceRoutingSettings
    {
        public InstanceId? SelectedComponentId { get; init; }

        public PointFixationType PointFixationIndex { get; init; }

        public double PointFixationValue { get; init; }

        public bool RouteAndIncutUsingOnlyExistingAngles { get; init; } = true;
        
        public TraceAxisKind SelectedTraceAxisKind { get; init; } = TraceAxisKind.MiddleCenter;
    }
}
