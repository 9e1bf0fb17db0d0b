/*
 * Publishes the product side of an exchange model in dependency order. Family descriptions come
 * first, then the products that use them, then product properties, segment connection points and
 * instanced products. After each stage whose output a later stage needs, it checks the shared
 * diagnostic log and returns null on any error. Callers take null to mean failure. On success the
 * published products and instanced products are bundled into a ProductsPublication, which the
 * instance and graphic-cutting publishers consume.
 */
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.CodeConventions.Attributes;
using Eldeza.Api.CollaborationRepository.Mapping;
using Eldeza.Api.CollaborationRepository.Matching;
using Eldeza.Api.Model.Output;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.Guard;
using System.Linq;

namespace Eldeza.Api.CollaborationRepository.Publishing
{
	[SingleInstance(typeof(IExchangeModelProductsPublisher))]
	internal sealed class ExchangeModelProductsPublisher : IExchangeModelProductsPublisher
	{
		private readonly IFamilyDescriptionsPublisher _familyDescriptionsPublisher;
		private readonly IProductsPublisher _productsPublisher;
		private readonly IPropertiesPublisher _propertiesPublisher;
		private readonly ISegmentConnectionPointsPublisher _segmentConnectionPointsPublisher;
		private readonly IInstancedProductsPublisher _instancedProductsPublisher;

		public ExchangeModelProductsPublisher(
			IFamilyDescriptionsPublisher familyDescriptionsPublisher,
			IProductsPublisher productsPublisher,
			IPropertiesPublisher propertiesPublisher,
			ISegmentConnectionPointsPublisher segmentConnectionPointsPublisher,
			IInstancedProductsPublisher instancedProductsPublisher)
		{
			Guard.ThrowIf.Argument.IsNull(familyDescriptionsPublisher);
			Guard.ThrowIf.Argument.IsNull(productsPublisher);
			Guard.ThrowIf.Argument.IsNull(propertiesPublisher);
			Guard.ThrowIf.Argument.IsNull(segmentConnectionPointsPublisher);
			Guard.ThrowIf.Argument.IsNull(instancedProductsPublisher);
			_familyDescriptionsPublisher = familyDescriptionsPublisher;
			_productsPublisher = productsPublisher;
			_propertiesPublisher = propertiesPublisher;
			_segmentConnectionPointsPublisher = segmentConnectionPointsPublisher;
			_instancedProductsPublisher = instancedProductsPublisher;
		}
		
		/// <summary>
		/// Returns null whenever the log holds an error at a checkpoint, including errors logged
		/// before this method was called.
		/// </summary>
		public ProductsPublication Publish(RepositoryWriteAccess access, ExchangeModelStructure modelStructure, ExchangeModelMatch match, OperationDiagnosticLog operationDiagnosticLog)
		{
			Guard.ThrowIf.Argument.IsNull(modelStructure);
			Guard.ThrowIf.Argument.IsNull(match);
			Guard.ThrowIf.Argument.IsNull(operationDiagnosticLog);

			var publishedFamilyDescriptions = _familyDescriptionsPublisher.Publish(access, modelStructure, operationDiagnosticLog);
			// Products are built against the published families, so a failed family stage must
			// stop here.
			if (operationDiagnosticLog.Errors.Any())
				return null;

			// Takes the matched products and the family map from the previous step, keyed by
			// FamilyFacadeId.
			var publishedProducts = _productsPublisher.Publish(access, modelStructure, match.Products, publishedFamilyDescriptions, operationDiagnosticLog);
			if (operationDiagnosticLog.Errors.Any())
				return null;

			// Properties and connection points get no error check between them, so their failures
			// surface only at the check after instanced products are also published.
			_propertiesPublisher.PublishProductProperties(modelStructure, publishedProducts, operationDiagnosticLog);
			_segmentConnectionPointsPublisher.Publish(access, modelStructure, publishedProducts, operationDiagnosticLog);
			// Receives the whole match plus both the product and family maps, because instanced
			// products draw on all of them.
			var publishedInstancedProducts = _instancedProductsPublisher.Publish(access, modelStructure, match, publishedProducts, publishedFamilyDescriptions, operationDiagnosticLog);
			if (operationDiagnosticLog.Errors.Any())
				return null;

			return new ProductsPublication(publishedProducts, publishedInstancedProducts);
		}
	}
}
