/*
 * Four cache controllers turn data routed out of the description repository into cached values.
 * Each controller pairs a router setup (ConfigureRouter or ConfigureRouters), which builds a
 * fluent query that picks products, joins related views, instances or families, filters them and
 * selects a key, with CreateData, which turns each selected key into the cached value. The linear
 * volume controller rebuilds segment parameters from two mirrored connection points through the
 * injected calculator. It flags a volume whose stored profiles, sizes, lengths or transformation
 * no longer match the rebuilt parameters. The other controllers wrap a name, pass a facade through
 * unchanged, or build a product object from its family lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.FamilyInstanceDataCacheControllers;
using Eldeza.DataCacheControllers.ProductDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.Bim.Descriptions;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Functional;
using Eldeza.Geometry;
using Eldeza.ServerUtils.Trace;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Bim.CacheControllers
{
    [ProductDataCacheController]
    internal sealed class ConcurrentOutdatedLeaderTemplatesDataCacheController
        : IConcurrentProductCacheController<string, IOutdatedLeaderTemplateData>
    {
        /// <summary>
        /// The key is the template name selected by the router, so the cached value only carries
        /// that name; a null name throws before anything is built.
        /// </summary>
        public IOutdatedLeaderTemplateData CreateData(string templateName)
        {
            Guard.ThrowIf.Argument.IsNull(templateName, nameof(templateName));

            return new OutdatedLeaderTemplateData(templateName);
        }

        public IProductDescriptionRouter<string> ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router)
        {
            Guard.ThrowIf.Argument.IsNull(router, nameof(router));

            // The views collection is the Item1 of the joined tuple and the product is
            // Item2.Item2. A template passes the filter when it has other than exactly one view,
            // or when any view holds other than one leader. For example, two views, or one view
            // with zero leaders, both pass, while one view with one leader is dropped.
            return
                router
               .ForProducts<INamedLeaderTemplateProductDescription>()
               .With<IViewWithLeaderPresencesDescription>(selector => selector.SelectViews<IViewWithLeaderPresencesDescription>())
               .WhereLightweight(data => data.Item1.Count != 1 || data.Item1.Any(view => view.Leaders.Count != 1))
               .SelectLightweight(data => data.Item2.Item2.Name.Name);
        }
    }

    [ProductDataCacheController]
    internal sealed partial class ConcurrentOutdatedLinearVolumeCacheController
        : IConcurrentProductCacheController<IProductForOutdatedLinearVolumeFoundDescription, OutdatedLinearVolumeData>
    {
        /// <summary>
        /// The calculator is the only dependency and is used for every outdated check, so a null
        /// one is rejected here rather than failing later inside the router filter.
        /// </summary>
        public ConcurrentOutdatedLinearVolumeCacheController(IConcurrentLinearVolumeParametersCalculator parametersCalculator)
        {
            Guard.ThrowIf.Argument.IsNull(parametersCalculator, nameof(parametersCalculator));

            _parametersCalculator = parametersCalculator;
        }

        public OutdatedLinearVolumeData CreateData(IProductForOutdatedLinearVolumeFoundDescription data)
        {
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));

            return new OutdatedLinearVolumeData(data.Name.Name);
        }

        public IProductDescriptionRouter<IProductForOutdatedLinearVolumeFoundDescription> ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router)
        {
            Guard.ThrowIf.Argument.IsNull(router, nameof(router));

            // Each With nests the earlier tuple one level deeper. Item1 holds the parametric
            // graphic instances, Item2.Item1 the connection instances, and Item2.Item2.Item2 the
            // product itself. Only products with exactly one graphic instance are checked against
            // their linear volume.
            return
                router
               .ForProducts<IProductForOutdatedLinearVolumeFoundDescription>()
               .With<IInstanceWithConnectionDescription>(data => data.SelectTopInstances<IInstanceWithConnectionDescription>())
               .With<IProductInstanceWithParametricGraphicDescription>(data => data.SelectTopInstances<IProductInstanceWithParametricGraphicDescription>())
               .Where
               (data => data.Item1.Count == 1 && IsLinearVolumeOutdated(data.Item2.Item2.Item2.LinearVolume, data.Item2.Item1))
               .SelectLightweight(data => data.Item2.Item2.Item2);
        }

        /// <summary>
        /// Any count other than two connection instances is reported as not outdated, so products
        /// with zero, one or three connected neighbours are never flagged.
        /// </summary>
        private bool IsLinearVolumeOutdated(ILinearVolume volume, IReadOnlyCollection<IInstanceWithConnectionDescription> instancesWithConnectionPoint)
        {
            if (instancesWithConnectionPoint.Count != 2)
            {
                return false;
            }

            // With exactly two elements, First and Last give the two distinct ends.
            IInstanceWithConnectionDescription firstInstance = instancesWithConnectionPoint.First();
            IInstanceWithConnectionDescription secondInstance = instancesWithConnectionPoint.Last();

            // Points that are not mirrored are treated as not outdated, and the segment
            // calculation is never attempted for them.
            if (!new ConnectionPointParameters(firstInstance.TransformationMatrix.Transformation, firstInstance.ConnectionPoint).ArePointsMirrored
                (
                     new ConnectionPointParameters(secondInstance.TransformationMatrix.Transformation, secondInstance.ConnectionPoint)
                ))
            {
                return false;
            }

            // The calculator takes the ends in order, so both orderings are tried. The volume
            // counts as outdated only when neither ordering reproduces it. If a volume was built
            // from second to first, the second call returns false and the product is not flagged.
            return IsLinearVolumeOutdated(volume, firstInstance, secondInstance) && IsLinearVolumeOutdated(volume, secondInstance, firstInstance);
        }

        private bool IsLinearVolumeOutdated
        (ILinearVolume volume, IInstanceWithConnectionDescription firstInstance, IInstanceWithConnectionDescription secondInstance)
        {
            var firstConnectionPointParameters = new ConnectionPointParameters
            (
                firstInstance.TransformationMatrix.Transformation,
                firstInstance.ConnectionPoint
            );

            var secondConnectionPointParameters = new ConnectionPointParameters
            (
                secondInstance.TransformationMatrix.Transformation,
                secondInstance.ConnectionPoint
            );

            // A failed calculation means the volume cannot be compared, and it is reported as not
            // outdated rather than stale.
            if (!_parametersCalculator.TryCalculateSegmentParameters
                (
                    firstConnectionPointParameters,
                    secondConnectionPointParameters,
                    out LinearVolumeSegmentParameters? calculatedParameters
                ))
            {
                return false;
            }

            // The nullable out value is only used on the success path, where the calculator
            // returned true.
            return IsLinearVolumeBuiltFromParameters(volume, calculatedParameters) == false;
        }

        /// <summary>
        /// The checks run from cheapest to most costly: profile identity first, then the four
        /// cross-section sizes, both lengths and finally the transformation. Each comparison uses a
        /// tolerance, and the first mismatch ends the check with false.
        /// </summary>
        private static bool IsLinearVolumeBuiltFromParameters(ILinearVolume volume, LinearVolumeSegmentParameters parameters)
        {
            if (volume.InProfile != parameters.InProfile || volume.OutProfile != parameters.OutProfile)
            {
                return false;
            }

            if (!volume.InWidth.Equals(parameters.InDimensions.Width, Length.Epsilon) ||
                !volume.InHeight.Equals(parameters.InDimensions.Height, Length.Epsilon) ||
                !volume.OutWidth.Equals(parameters.OutDimensions.Width, Length.Epsilon) ||
                !volume.OutHeight.Equals(parameters.OutDimensions.Height, Length.Epsilon))
            {
                return false;
            }

            if (!volume.Length.Equals(parameters.Length, Length.Epsilon))
            {
                return false;
            }

            // TargetLength is a Distance, so the computed Length is cast before comparing with the
            // Distance tolerance. Without the cast, the Length tolerance would not apply.
            if (!volume.TargetLength.Equals((Distance)parameters.Length, Distance.Epsilon))
            {
                return false;
            }

            // The matrix comparison needs a plain numeric tolerance, which is the vector epsilon
            // prepared in the static constructor.
            return TransformationMatrixTolerance.AreEqual
                   (
                       volume.Transformation,
                       parameters.Transformation,
                       EpsilonForVector3
                   );
        }

        /// <summary>
        /// Runs once per type. It converts the meter epsilon into its value in meters so that the
        /// matrix tolerance check can use it as a raw number.
        /// </summary>
        static ConcurrentOutdatedLinearVolumeCacheController()
        {
            EpsilonForVector3 = ValueObjectsAccess.Meter.ValueInMeter(Meter.Epsilon);
        }
    }

    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentPredefinedFamilyFacadeCacheController
        : IConcurrentPredefinedFamilyFacadeCacheController
    {
        /// <summary>
        /// The routed facade is itself the cached value, so it is returned as is after the null
        /// guard.
        /// </summary>
        public IPredefinedFamilyFacade CreateData(IPredefinedFamilyFacade data)
        {
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));

            return data;
        }

        public ConstantList<IFamilyDescriptionRouter<IPredefinedFamilyFacade>> ConfigureRouters
                (IRepositoryDescriptionRouterWithNoneData router)
        {
            Guard.ThrowIf.Argument.IsNull(router, nameof(router));

            IProductDescriptionRouter<(None, IAnyProductDescription)>
                productDescriptionRouter = router.ForProducts<IAnyProductDescription>();

            // Three routers collect predefined family facades reachable from any product: from the
            // product itself, through its product instances, and through its views. Each router
            // selects the family (Item2) as the value to cache.
            ConstantList<IFamilyDescriptionRouter<IPredefinedFamilyFacade>>
                routers = ConstantList.Create<IFamilyDescriptionRouter<IPredefinedFamilyFacade>>
            (
                productDescriptionRouter
                   .ForFamilies<IPredefinedFamilyFacade>()
                   .SelectLightweight(data => data.Item2),
                productDescriptionRouter
                   .ForInstances<IAnyProductInstanceDescription>()
                   .ForFamilies<IPredefinedFamilyFacade>()
                   .SelectLightweight(data => data.Item2),
                productDescriptionRouter
                   .ForViews<IAnyViewDescription>()
                   .ForFamilies<IPredefinedFamilyFacade>()
                   .SelectLightweight(data => data.Item2)
            );

            return routers;
        }
    }

    [ProductDataCacheController]
    internal sealed partial class ConcurrentProductFamiliesCacheController
        : IConcurrentProductCacheController<IProductDescriptionWithEveryFamily, IProductWithEveryFamily>
    {
        /// <summary>
        /// The creator builds every cached product object, so a null one is rejected when the
        /// controller is constructed.
        /// </summary>
        public ConcurrentProductFamiliesCacheController(IConcurrentObjectsWithEveryFamilyCreator creator)
        {
            Guard.ThrowIf.Argument.IsNull(creator, nameof(creator));

            _creator = creator;
        }

        public IProductDescriptionRouter<IProductDescriptionWithEveryFamily> ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router)
        {
            Guard.ThrowIf.Argument.IsNull(router, nameof(router));

            // No filter is applied, so every product description of this type is routed and the
            // description itself becomes the key.
            return
                router.ForProducts<IProductDescriptionWithEveryFamily>()
               .SelectLightweight(data => data.Item2);
        }

        public IProductWithEveryFamily CreateData(IProductDescriptionWithEveryFamily data)
        {
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));

            // The raw id is wrapped in ProductId, and both family collections are converted to
            // read-only before the creator receives them.
            return _creator.CreateProductWithEveryFamily
                   (
                       new ProductId(data.Id),
                       data.PredefinedFamilies.ToReadOnly(),
                       data.CustomFamilies.ToReadOnly()
                   );
        }
    }
}
