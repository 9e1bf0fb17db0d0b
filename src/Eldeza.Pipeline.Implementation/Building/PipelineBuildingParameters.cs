/*
 * Immutable bundle that Build hands to the pipeline controller factory. It holds the controllers
 * by registration, each block's dependents and the reversed instantiation order. The diagnostics
 * listener and work counters stay null when diagnostics are off.
 */
using System.Collections.Generic;
using Eldeza.Pipeline.Building;
using Eldeza.Pipeline.Diagnostics;
using Eldeza.Pipeline.Implementation.Diagnostics;


namespace Eldeza.Pipeline.Implementation.Building
{
    internal sealed record PipelineBuildingParameters(
        IReadOnlyDictionary<IRegistration, IBlockController> BlockControllers,
        IReadOnlyDictionary<IBlockController, IReadOnlyList<IBlockController>> DependentBlocksMap,
        IReadOnlyList<IBlockController> ReversedDependenciesList,
        IConcurrentPipelineDiagnosticsListener? DiagnosticsListener = null,
        ConcurrentPipelineWorkCountersRegistry? WorkCounters = null
        );
}
