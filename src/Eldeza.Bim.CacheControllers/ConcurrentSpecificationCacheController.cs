/*
 * Builds a view's specification content from the instance descriptions of all products and the
 * view's ordering description. CreateData narrows the instances to the top-level ones. For each
 * whose specification project is marked for inclusion, it gets or creates that instance's entry in
 * the specification element content cache. The resulting object holds those cache entries together
 * with the order, specification type and equipment types taken from the view description.
 * ConfigureRouter pairs the instance collection with the view description to form that input.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.ViewDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Functional;
using static Guard.ThrowIf;
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Bim.CacheControllers
{
    [ViewDataCacheController]
    internal sealed partial class ConcurrentSpecificationCacheController :
        IConcurrentViewCacheController<(IReadOnlyCollection<IInstanceDescriptionForAddingToSpecification>,
            IViewWithSpecificationOrderDescription), SpecificationContent>
    {
        /// <summary>
        /// The cache access stored here is the one CreateData asks for each included element's
        /// content entry.
        /// </summary>
        public ConcurrentSpecificationCacheController(
            IConcurrentCacheAccess<ISpecificationElementContent> specificationElementContentAccess)
        {
            Argument.IsNull(specificationElementContentAccess, nameof(specificationElementContentAccess));

            _specificationElementContentAccess = specificationElementContentAccess;
        }

        #region IConcurrentViewCacheController

        public SpecificationContent CreateData(
            (IReadOnlyCollection<IInstanceDescriptionForAddingToSpecification>, IViewWithSpecificationOrderDescription)
                data)
        {
            // Keyed by untyped id so the keys can feed SelectTopInstanceIds; ToDictionary throws
            // if two descriptions share an id.
            Dictionary<InstanceId, IInstanceDescriptionForAddingToSpecification> instances =
                data.Item1.ToDictionary(static d => d.Id.AsUntyped());

            // The indexer expects every id yielded by SelectTopInstanceIds to be a dictionary key.
            // The sequence is lazy and runs only when the loop below enumerates it.
            IEnumerable<IInstanceDescriptionForAddingToSpecification> topInstanceDescriptions =
                instances.Keys.SelectTopInstanceIds().Select(id => instances[id]);

            List<IDataCacheEntry<ISpecificationElementContent>> specificationElementContents = new();

            foreach (IInstanceDescriptionForAddingToSpecification topInstanceDescription in topInstanceDescriptions)
            {
                // Instances not marked for inclusion get no cache entry. Entries are appended in
                // the order the top instances are yielded.
                if (topInstanceDescription.SpecificationProject.IncludeInSpecification)
                {
                    IDataCacheEntry<ISpecificationElementContent> cacheEntry =
                        _specificationElementContentAccess.GetOrAddDataCacheEntry(topInstanceDescription.Id.AsUntyped());

                    specificationElementContents.Add(cacheEntry);
                }
            }

            // Missing parts fall back: with no specification type, the default of Type is cast to
            // SpecificationType; with no equipment types order, an empty array is used.
            return new SpecificationContent(specificationElementContents, data.Item2.SpecificationOrder.Order,
                (SpecificationType) (data.Item2.SpecificationType?.Type ?? default), data.Item2.EquipmentTypesOrder?.EquipmentTypes ?? Array.Empty<CommonValueObjects.CustomEnumValue>());
        }

        public IViewDescriptionRouter<(IReadOnlyCollection<IInstanceDescriptionForAddingToSpecification>,
            IViewWithSpecificationOrderDescription)> ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router)
        {
            Argument.IsNull(router, nameof(router));

            // With adds the instance selection to each product. SelectLightweight then flattens
            // the nested tuple into the (instances, view) pair, taking the instance collection
            // from the first item's first element.
            return router
                .ForProducts<IAnyProductDescription>()
                .With(static selector => selector.SelectInstances<IInstanceDescriptionForAddingToSpecification>())
                .ForViews<IViewWithSpecificationOrderDescription>()
                .SelectLightweight(static data => (data.Item1.Item1, data.Item2));
        }

        #endregion
    }
}
