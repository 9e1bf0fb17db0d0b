/*
 * Builds the complete publishing object graph by hand; only the repository is supplied from
 * outside. Several parts are shared rather than duplicated. The identity comparers serve the
 * product and nested-instance matchers. One nested-instances matcher serves the content and
 * project-assigned matchers, and one nested-instances publisher serves both instance publishers.
 * One properties publisher serves the products and the instances stages. The schema comes from
 * TypeDefinitionSchemaAccessor.Default; every other object is created new on each call.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Eldeza.Api.CollaborationRepository.Matching;
using Eldeza.Api.CollaborationRepository.Mapping;
using Eldeza.Api.CollaborationRepository.Serialization;
using Eldeza.Api.Repository;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.Api.CollaborationRepository.Publishing
{
	[ReferringType(typeof(IExchangeModelToEldezaPublisher))]
	internal static class ExchangeModelToEldezaPublisherFactory
	{

		public static IExchangeModelToEldezaPublisher Create(IConcurrentRepository repository)
		{
			Guard.ThrowIf.Argument.IsNull(repository);

			var schema = TypeDefinitionSchemaAccessor.Default;
			// Identity comparers are used for matching; the separate write comparers further down
			// feed the PropertyWriteFilter instead.
			var identityComparers = new KeyValueIdentityComparer(ExchangeValueComparers.CreateIdentityComparers());
			var modelIdSerializer = new ModelIdSerializer();
			var instanceIdSerializer = new InstanceIdSerializer();

			// Products are matched using both the identity comparers and the model id serializer;
			// instance references later use the instance id serializer.
			var productMatcher = new ProductMatcher(identityComparers, modelIdSerializer);
			var nestedInstancesMatcher = new NestedInstancesMatcher(identityComparers);
			var contentMatcher = new ProductContentMatcher(nestedInstancesMatcher);
			var projectAssignedInstancesMatcher = new ProjectAssignedProductInstancesMatcher(nestedInstancesMatcher);

			var familyDescriptionsPublisher = new FamilyDescriptionsPublisher(schema);
			var productsPublisher = new ProductsPublisher();
			var instancedProductsPublisher = new InstancedProductsPublisher(new ApiRepeaterFactory());
			var nestedInstancesPublisher = new NestedInstancesPublisher();
			var contentPublisher = new ProductContentPublisher(nestedInstancesPublisher);
			var projectAssignedInstancesPublisher = new ProjectAssignedProductInstancesPublisher(nestedInstancesPublisher);
			// One instance, handed to both the products and the instances stages below.
			var propertiesPublisher = new PropertiesPublisher(new PropertyWriteFilter(ExchangeValueComparers.CreateWriteComparers()));
			var productInstanceReferencesPublisher = new ProductInstanceReferencesPublisher(instanceIdSerializer);
			var segmentConnectionPointsPublisher = new SegmentConnectionPointsPublisher(new ApiConnectionPointFactory(), new ApiLinearSegmentConnectionPointsConfigurator());
			var graphicCuttingPublisher = new GraphicCuttingPublisher(new ApiGraphicCuttingConfigurator());

			// The top-level stages are composed last, once all their parts exist.
			var modelMatcher = new ExchangeModelMatcher(productMatcher, contentMatcher, projectAssignedInstancesMatcher);
			var modelProductsPublisher = new ExchangeModelProductsPublisher(familyDescriptionsPublisher, productsPublisher, propertiesPublisher, segmentConnectionPointsPublisher, instancedProductsPublisher);
			var modelProductInstancesPublisher = new ExchangeModelProductInstancesPublisher(contentPublisher, projectAssignedInstancesPublisher, propertiesPublisher, productInstanceReferencesPublisher);
			return new ExchangeModelToEldezaPublisher(repository, modelMatcher, modelProductsPublisher, modelProductInstancesPublisher, graphicCuttingPublisher);
		}




	}
}
