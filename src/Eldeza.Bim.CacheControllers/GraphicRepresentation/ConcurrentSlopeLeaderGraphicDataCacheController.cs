/*
 * Registers slope leaders with the shared leader graphic cache controller by fixing its type
 * argument to ISlopeLeader. The base class supplies all the behaviour, and this class only passes
 * on the grip group controller, the bound product instance cache access and the repository.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.FamilyInstanceDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataCache;

// ReSharper disable once CheckNamespace
namespace Eldeza.Bim.CacheControllers.GraphicRepresentation;

    [FamilyDataCacheController]
    public sealed class
        ConcurrentSlopeLeaderGraphicDataCacheController : ConcurrentLeaderGraphicDataCacheControllerBase<ISlopeLeader>
    {
        public ConcurrentSlopeLeaderGraphicDataCacheController(IConcurrentGripGroupDataCacheController gripGroupDataCacheController,
                                                               IConcurrentCacheAccess<IBoundProductInstanceData> boundProductInstanceDataCacheAccess, 
                                                               IConcurrentRepository repository)
        : base(gripGroupDataCacheController, boundProductInstanceDataCacheAccess, repository)
        {
            // C# runs the base constructor call before this body, so these checks run only after
            // the base constructor has returned.
            Guard.ThrowIf.Argument.IsNull(repository);
            Guard.ThrowIf.Argument.IsNull(boundProductInstanceDataCacheAccess);
            Guard.ThrowIf.Argument.IsNull(gripGroupDataCacheController);
        }
    }
