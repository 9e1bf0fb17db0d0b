/*
 * Builds the grip group of a joint element from its connection points. ConfigureRouter routes
 * instances of any product whose description fits the joint-element grip cache and adds the
 * instances selected as global instances with connection descriptions. It wraps both into a
 * ConnectionPointsOfInstanceOfEachNestingLevel value. CreateData then asks the injected provider
 * to aggregate the connection points under the instance's global transformation, including the
 * inner connections. The grip group is made from the trunk centers found among the resulting
 * points.
 */
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Grips;
using Guard;
using Eldeza.RouteTrace;
using Eldeza.DataCacheControllers.ProductInstanceDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.Bim.Descriptions;

namespace Eldeza.Bim.CacheControllers
{
    /// <summary>
    /// Контроллер кэша для группы grip'ов соединительного элемента.
    /// </summary>
    [ProductInstanceDataCacheController]
    internal sealed class ConcurrentJointElementGripGroupDataCacheController :
        IConcurrentProductInstanceCacheController<ConnectionPointsOfInstanceOfEachNestingLevel, GripGroup>
    {
        /// <summary>
        /// Получатель точек подключения экземпляра.
        /// </summary>
        private readonly IConcurrentConnectionPointInstanceProviderByDescriptionData _connectionPointsProvider;

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        /// <param name="connectionPointsProvider">Получатель точек подключения экземпляра.</param>
        public ConcurrentJointElementGripGroupDataCacheController(IConcurrentConnectionPointInstanceProviderByDescriptionData connectionPointsProvider)
        {
            // Rejecting null here lets CreateData call the provider without a check.
            ThrowIf.Argument.IsNull(connectionPointsProvider, nameof(connectionPointsProvider));
            _connectionPointsProvider = connectionPointsProvider;
        }

        #region Реализация интерфейса IConcurrentCacheController<Description,Data>
        /// <inheritdoc />
        public GripGroup CreateData(ConnectionPointsOfInstanceOfEachNestingLevel data)
        {
            // The provider combines the instance's global transformation, its own connection point
            // and the inner connections into one sequence of connection instances. AsReadOnly
            // fixes that sequence as a read-only list before trunk centers are taken from it.
            var connectionPoints = _connectionPointsProvider.AggregateConnectionInstances(
                    data.InstanceDescription.GlobalTransformationMatrix.Transformation,
                    data.InstanceDescription.ConnectionPoint, data.InnerConnections)
                .AsReadOnly();
            // The grips are what JointElementFactory.GetUniqueTrunkCenters returns for these
            // connection points, not the connection points themselves.
            return new GripGroup(JointElementFactory.GetUniqueTrunkCenters(connectionPoints));
        }
        #endregion

        #region Реализация интерфейса IConcurrentProductInstanceCacheController<Description,Data>
        /// <inheritdoc />
        public IInstanceDescriptionRouter<ConnectionPointsOfInstanceOfEachNestingLevel> ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router)
        {
            ThrowIf.Argument.IsNull(router, nameof(router));
            // The nested data.Item2.Item2 (the instance description routed by ForInstances) and
            // data.Item1 (the instances picked by the With selector) are packed into the value
            // that CreateData later reads.
            return router.ForProducts<IAnyProductDescription>().ForInstances<IInstanceDescriptionForJointElementGripGroupCache>()
                .With(selector => selector.SelectInstances<IGlobalInstanceWithConnectionDescription>())
                .SelectLightweight(data => new ConnectionPointsOfInstanceOfEachNestingLevel(data.Item2.Item2, data.Item1));
        }
        #endregion
    }
}
