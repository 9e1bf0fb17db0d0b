/*
 * Builds construction mapping data for product instances that sit at the top of a construction
 * tree. ConfigureRouter gets each product's construction index from a router provider and keeps
 * only named instances with a transformation description that pass IsTopInstanceWithTree. It then
 * attaches the construction mapping facade and the base product id, and turns each resulting tuple
 * into final data through CreateMappingData. GetMappingState sorts the mapping's host construction
 * into three cases: not mapped, mapped outside the tree, or mapped with a known placement.
 * CreateData only checks the value the router produced and returns it.
 */
using System;

using Eldeza.Constructions.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.ProductInstanceDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataCache.Constructions;

using Prisarix.Collections.WriteProtected.Constant.Set;
using Eldeza.Constructions.Reactors;
using Eldeza.Constructions.RouterProviders;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Constructions.CacheControllers
{
    [ProductInstanceDataCacheController]
    sealed class ConcurrentInstanceConstructionMappingCacheController
        : IConcurrentProductInstanceCacheController<InstanceConstructionMappingData, InstanceConstructionMappingData>
    {
        public InstanceConstructionMappingData CreateData(InstanceConstructionMappingData data)
        {
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));

            // The router's last Select already yields InstanceConstructionMappingData, so the
            // input is returned as it is, with no copy.
            return data;
        }

        public IInstanceDescriptionRouter<InstanceConstructionMappingData> ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router)
        {
            Guard.ThrowIf.Argument.IsNull(router, nameof(router));

            return router
                .From<IConstructionIndexRouterProvider, IProductDescriptionRouter<ProductWithConstructionIndex>>()
                .SelectLightweight(product => product.ConstructionIndex)
                .ForInstances<INamedInstanceWithTransformationDescription>()
                .WhereLightweight(data => IsTopInstanceWithTree(data.Item1, data.Item2.Id))
                .WithFacadeEvenIfNotAttached<IConstructionMapping>()
                .WithBaseProduct()
                .Select(data => CreateMappingData(data));
        }

        /// <summary>
        /// Both conditions must hold: the instance id has an empty context, and the index reports a
        /// tree for that id.
        /// </summary>
        private static bool IsTopInstanceWithTree(ConstructionIndex constructionIndex, ProductInstanceId instanceId) =>
            instanceId.IsContextEmpty && constructionIndex.IsInstanceWithTree(instanceId);

        private static InstanceConstructionMappingData CreateMappingData(
            (ProductId, (IConstructionMapping, (ConstructionIndex, INamedInstanceWithTransformationDescription))) data)
        {
            // The nesting follows the order the router attached the parts: the base product id is
            // outermost, then the mapping facade, then the index with the instance.
            var (productId, (mapping, (constructionIndex, instance))) = data;

            var instanceName = instance.ProductName.Name;
            var placement = instance.SpaceGraphicModel.Transformation;

            // The state depends only on the mapping's host construction id, resolved against the
            // same product's construction index.
            var mappingState = GetMappingState(constructionIndex, mapping.HostConstructionId);

            return new InstanceConstructionMappingData(instanceName, productId, placement, mappingState);
        }

        private static ConstructionMappingState GetMappingState(
            ConstructionIndex constructionIndex, ProductInstanceId constructionId)
        {
            // An empty host id means the instance is not mapped to any construction.
            if (constructionId.IsEmpty())
            {
                return ConstructionMappingState.NotMapped;
            }

            // The || short-circuits, so the tree flag is read only when the index actually holds
            // the construction. An unknown id and a construction outside the product tree give the
            // same result.
            if (!constructionIndex.TryGetConstruction(constructionId, out var construction) ||
                !construction.IsInProductConstructionTree)
            {
                return ConstructionMappingState.MappedToConstructionOutsideTree;
            }

            // A construction inside the product tree must have a placement. If it does not, the
            // exception stops the whole data creation for this instance.
            if (!construction.TryGetPlacement(out var placement))
            {
                throw new InvalidOperationException("Placement is not known for the construction in the product tree");
            }

            return ConstructionMappingState.MappedTo(
                new MappedConstructionData(constructionId, construction.Product, construction.Path, placement));
        }
    }
}
