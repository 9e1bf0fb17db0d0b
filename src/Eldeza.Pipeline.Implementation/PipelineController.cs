/*
 * Maps registrations to block controllers in front of a pipeline. It creates the pipeline through
 * the factory within the given lifetime and forwards changed registrations to Invalidate. It also
 * returns the block behind a registration and passes WaitIdle through.
 */
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Pipeline.Building;
using IRegistration = Eldeza.Pipeline.Building.IRegistration;
using Eldeza.Pipeline.Implementation.Building;

namespace Eldeza.Pipeline.Implementation;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class PipelineController : IPipelineController
{
    private readonly IReadOnlyDictionary<IRegistration, IBlockController> _blockControllers;
    private readonly IPipeline _pipeline;

    public PipelineController(
        PipelineBuildingParameters pipelineBuildingParameters,
        ILifetime lifetime,
        IFactory<PipelineBuildingParameters, IPipeline> pipelineFactory)
    {
        Guard.ThrowIf.Argument.IsNull(pipelineFactory);
        Guard.ThrowIf.Argument.IsNull(lifetime);
        Guard.ThrowIf.Argument.IsNull(pipelineBuildingParameters);

        // The pipeline is built from the same parameters whose BlockControllers map is kept here
        // for lookups.
        this._pipeline = pipelineFactory.Create(lifetime, pipelineBuildingParameters);
        this._blockControllers = pipelineBuildingParameters.BlockControllers;
    }

    public void NotifyExternalBlockChanged(IReadOnlyCollection<IRegistration> registrations)
    {
        Guard.ThrowIf.Argument.IsNull(registrations);

        // A registration missing from the map throws KeyNotFoundException before anything is
        // invalidated; the list satisfies Invalidate's IReadOnlyList parameter.
        var controllers = registrations.Select(r => _blockControllers[r]).ToList();

        _pipeline.Invalidate(controllers);
    }

    public TBlock GetCalculationBlock<TBlock, TInput, TOutput>(
        IRegistration<TBlock, TInput, TOutput> registration) where TBlock : IConcurrentCalculationBlock<
        TInput, TOutput>
    {
        Guard.ThrowIf.Argument.IsNull(registration);

        // The cast throws InvalidCastException if the controller's block is not a TBlock.
        return (TBlock)_blockControllers[registration].GetBlock();
    }

    public bool WaitIdle(TimeSpan timeout)
    {
        return _pipeline.WaitIdle(timeout);
    }
}
