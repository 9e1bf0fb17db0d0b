/*
 * Updates the repository for one imported IFC project. It resolves the shared IFC graphics product
 * once, then finds the aggregating products recorded for the project id, or creates one named
 * after the model if there are none. Each aggregating product then loses its deprecated-object
 * family, if it has one. Its contained products and product instances are updated by IFC global
 * id, and the instances' current level and building are set from the model's relations. The
 * updated aggregating products are returned through the out parameter.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Functional;
using Eldeza.IfcStructureBuilding;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentIfcModelAggregatingProductsUpdater : IConcurrentIfcModelAggregatingProductsUpdater
    {
        /// <summary>
        /// These collaborators are injected and checked for null in the constructor, and each
        /// aggregating product update calls them in a fixed order.
        /// </summary>
        private readonly IConcurrentIfcModelContainedProductsUpdater _productsUpdater;
        private readonly IConcurrentIfcModelContainedProductInstancesUpdater _productInstancesUpdater;
        private readonly IConcurrentIfcModelHierarchyUpdater _hierarchyUpdater;
        private readonly IConcurrentIfcGraphicProductProvider _graphicProductProvider;

        public ConcurrentIfcModelAggregatingProductsUpdater(IConcurrentIfcModelContainedProductInstancesUpdater productInstancesUpdater, IConcurrentIfcModelContainedProductsUpdater productsUpdater, IConcurrentIfcModelHierarchyUpdater hierarchyUpdater, IConcurrentIfcGraphicProductProvider graphicProductProvider)
        {
            // Every guard runs before any field is assigned, so a null collaborator makes
            // construction fail instead of leaving a half-set instance.
            Guard.ThrowIf.Argument.IsNull(productsUpdater);
            Guard.ThrowIf.Argument.IsNull(productInstancesUpdater);
            Guard.ThrowIf.Argument.IsNull(hierarchyUpdater);
            Guard.ThrowIf.Argument.IsNull(graphicProductProvider);

            _productInstancesUpdater = productInstancesUpdater;
            _productsUpdater = productsUpdater;
            _hierarchyUpdater = hierarchyUpdater;
            _graphicProductProvider = graphicProductProvider;
        }

        /// <summary>
        /// On success the out list holds every aggregating product for the project, including one
        /// that was just created. On failure the list is empty. Only the model name, the structure
        /// and the error collector are checked for null here.
        /// </summary>
        public bool TryUpdateOrCreateAggregatingProductsByIfcProjectId(RepositoryWriteAccess writeAccess, string ifcModelName, ImportedIfcProjectId importedIfcProjectId,
                                                                       IfcModelStructure ifcModelStructure,
                                                                       IErrorsCollector errorsCollector, out ConstantList<IProduct> aggregatingProducts)
        {
            Guard.ThrowIf.Argument.IsNull(ifcModelName);
            Guard.ThrowIf.Argument.IsNull(ifcModelStructure);
            Guard.ThrowIf.Argument.IsNull(errorsCollector);

            // The graphics product is resolved once, before the loop, so every aggregating
            // product's components are updated against the same graphics product.
            IProduct graphicProduct = _graphicProductProvider.GetOrCreateIfcGraphicProduct(writeAccess);
            ConstantList<IProduct> aggregatingProductList = GetOrCreateAggregatingProductsByIfcProjectId(writeAccess, importedIfcProjectId, ifcModelName);

            // A project may map to several aggregating products; each is updated against the same
            // model structure.
            foreach (IProduct aggregatingProduct in aggregatingProductList)
            {
                if (!TryUpdateAggregatingProduct(writeAccess, aggregatingProduct, ifcModelStructure, graphicProduct))
                {
                    // The out list is set to empty rather than to the products handled so far;
                    // this method makes no attempt to undo changes already made to earlier
                    // products in the loop.
                    aggregatingProducts = ConstantList<IProduct>.Empty;
                    return false;
                }
            }

            aggregatingProducts = aggregatingProductList;

            return true;
        }

        /// <summary>
        /// The result of TryRemoveFamily is not checked, so a family that is absent or cannot be
        /// removed is silently left as it is.
        /// </summary>
        private static void TryRemoveDeprecatedObjectFamily(IProduct product)
        {
            if (product.TryGetPredefinedFamily(out ProductPredefinedFamily<IDeprecatedObject> family))
            {
                product.TryRemoveFamily(family);
            }
        }

        /// <summary>
        /// The order matters: products must exist before their instances, and instances before
        /// their levels and buildings are set from the model's relations.
        /// </summary>
        private bool TryUpdateAggregatingProduct(RepositoryWriteAccess writeAccess,
                                                 IProduct aggregatingProduct,
                                                 IfcModelStructure ifcModelStructure,
                                                 IProduct ifcGraphicProduct)
        {
            TryRemoveDeprecatedObjectFamily(aggregatingProduct);

            // Data passes through these steps in a chain: products keyed by IFC global id feed
            // instance creation, and instances keyed by global id feed both hierarchy updates.
            var productsByIfcGuid = _productsUpdater.UpdateOrCreateProductsByIfcGlobalId(writeAccess, aggregatingProduct, ifcModelStructure.Components, ifcGraphicProduct);

            var instancesByIfcGuid = _productInstancesUpdater.UpdateOrCreateProductInstancesByIfcGlobalId(aggregatingProduct, ifcModelStructure.Instances, productsByIfcGuid);

            // Levels come from the instance-in-level relations and buildings from the
            // level-in-building relations; both are looked up in the same instance map.
            _hierarchyUpdater.UpdateInstancesCurrentLevelAccordingToReferences(instancesByIfcGuid, ifcModelStructure.InstanceInLevelRelations);
            _hierarchyUpdater.UpdateInstancesCurrentBuildingAccordingToReferences(instancesByIfcGuid, ifcModelStructure.LevelInBuildingRelations);

            return true;
        }

        private static IProduct CreateAggregatingProductByIfcProjectId(RepositoryWriteAccess writeAccess, ImportedIfcProjectId importedIfcProjectId, string ifcModelName)
        {
            IProduct result = writeAccess.NewNamedProduct(ifcModelName, ProductKind.Imported);

            // The project id is stored on the IIfcModelAggregatingProduct family. A space graphic
            // model family is added alongside it.
            result.AddFamilyOrThrow<IIfcModelAggregatingProduct>().EditableFacade().SetProperty(i => i.AggregatedIfcProjectId, importedIfcProjectId);
            result.AddFamilyOrThrow<ISpaceGraphicModel>();

            return result;
        }

        private static ConstantList<IProduct> GetOrCreateAggregatingProductsByIfcProjectId(RepositoryWriteAccess writeAccess, ImportedIfcProjectId importedIfcProjectId, string ifcModelName)
        {
            // Existing products are returned as found, and there may be several. For example, the
            // first import of a project finds 0 products and creates one. A later import with the
            // same project id reuses the stored list, and the model name passed in is then
            // ignored.
            ConstantList<IProduct> result = IfcModelAggregatingProducts.GetAggregatingProductsForProject(writeAccess, importedIfcProjectId);

            if (result.Count > 0)
            {
                return result;
            }

            return ConstantList.Create<IProduct>(CreateAggregatingProductByIfcProjectId(writeAccess, importedIfcProjectId, ifcModelName));
        }
    }
}
