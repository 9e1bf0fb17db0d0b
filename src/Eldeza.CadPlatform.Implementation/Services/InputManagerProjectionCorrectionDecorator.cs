/*
 * Supplies the decorator that adds projection correction to an input delegate. Decorate wraps the
 * given delegate in an InputManagerWithProjectionCorrection. Every wrapper it creates shares the
 * projected position provider, osnap provider and filter configurator held by this instance.
 */
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadPlatform.Implementation.Reactors.InputPointFilters;
using Eldeza.CadPlatform.Services;
using Eldeza.CadViewEntities;

namespace Eldeza.CadPlatform.Implementation.Services;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal class InputManagerProjectionCorrectionDecorator : IDecorator<IInputManagerDelegate>
{
    private readonly IProjectedPositionProvider _projectedPositionProvider;
    private readonly IConcurrentSpaceRigidViewEntity2DViewOsnapProvider _entity2DViewOsnapProvider;
    private readonly IConcurrentInputPointFilterConfigurator _configurator;

    public InputManagerProjectionCorrectionDecorator(IProjectedPositionProvider projectedPositionProvider,
        IConcurrentSpaceRigidViewEntity2DViewOsnapProvider entity2DViewOsnapProvider,
        IConcurrentInputPointFilterConfigurator configurator)
    {
        Guard.ThrowIf.Argument.IsNull(configurator);
        Guard.ThrowIf.Argument.IsNull(entity2DViewOsnapProvider);
        Guard.ThrowIf.Argument.IsNull(projectedPositionProvider);

        _projectedPositionProvider = projectedPositionProvider;
        _entity2DViewOsnapProvider = entity2DViewOsnapProvider;
        _configurator = configurator;
    }
    
    public IInputManagerDelegate Decorate(IInputManagerDelegate inputManager)
    {
        // A null delegate throws here, before the wrapper's constructor would run the same check.
        Guard.ThrowIf.Argument.IsNull(inputManager);

        // The decorator keeps no per-call state, so calling Decorate twice gives two independent
        // wrappers over the same services.
        return new InputManagerWithProjectionCorrection(inputManager, _projectedPositionProvider,
            _entity2DViewOsnapProvider, _configurator);
    }
}
