/*
 * Adds clone sources for a product instance that holds graphical-layout families of a view
 * template, provided the instance's product also holds view-template families. In that case every
 * family the collector returns is cloned, with the instance as its dependency. Otherwise it
 * returns empty data.
 */
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Eldeza.ServerUtils.DwgViewTemplate;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.ValueObjects.Common;
using System.Linq;

namespace Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentAdditionalCloneDataForGraphicalLayoutProvider : IConcurrentAdditionalCloneDataForProductInstanceProvider
    {
        private readonly IConcurrentGraphicalLayoutRelatedFamiliesCollector _relatedFamiliesCollector;

        public ConcurrentAdditionalCloneDataForGraphicalLayoutProvider(
            IConcurrentGraphicalLayoutRelatedFamiliesCollector relatedFamiliesCollector)
        {
            Guard.ThrowIf.Argument.IsNull(relatedFamiliesCollector, nameof(relatedFamiliesCollector));
            _relatedFamiliesCollector = relatedFamiliesCollector;
        }

        public AdditionalCloneData Provide(IReadOnlyProductInstance productInstance, ViewsCloningContext viewsCloningContext, IRepositoryReadAccess connection)
        {
            Guard.ThrowIf.Argument.IsNull(productInstance, nameof(productInstance));
            Guard.ThrowIf.Argument.IsNull(connection, nameof(connection));

            if (!productInstance.ContainsPredefinedFamilies<IDwgViewTemplateGraphicalLayout>())
            {
                return AdditionalCloneData.Empty();
            }

            // The owning product is found through the model id of the instance's data object id; a
            // missing product, or one without IDwgViewTemplate families, stops here.
            var connectedProductId =  productInstance.Id.DataObjectId.ModelId;
            if (!connection.TryGetProduct(connectedProductId, out var connectedProduct) ||
                !connectedProduct.ContainsPredefinedFamilies<IDwgViewTemplate>())
            {
                return AdditionalCloneData.Empty();
            }
            
            // Collect runs immediately, while the Select projection is deferred; WithSources
            // throws if Collect returns null. Each family is wrapped by the single-argument
            // CloneSourceWithTransformation constructor, with no transformation passed.
            return AdditionalCloneData.WithSources(
                _relatedFamiliesCollector.Collect(productInstance, connectedProduct).Select(family =>
                {
                    return new AdditionalCloneSource(new(family), productInstance);
                }));
        }
    }
}
