/*
 * Publishes an exchange model's product instances into the repository after its products have been
 * published. Content instances and project-assigned instances are written first, each by its own
 * publisher. If the shared diagnostic log then holds no errors, their two mappings are merged. The
 * merged mapping drives the publishing of instance properties and of references from instances to
 * products. The log is shared with the caller, so errors logged by earlier stages also make this
 * method return false.
 */
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Common.CodeConventions.Attributes;
using Eldeza.Api.CollaborationRepository.Mapping;
using Eldeza.Api.CollaborationRepository.Matching;
using Eldeza.Api.Model;
using Eldeza.Api.Model.Output;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;
using System.Linq;

namespace Eldeza.Api.CollaborationRepository.Publishing
{
	[SingleInstance(typeof(IExchangeModelProductInstancesPublisher))]
	internal sealed class ExchangeModelProductInstancesPublisher : IExchangeModelProductInstancesPublisher
	{
		/// <summary>
		/// Collaborators supplied by the constructor; ExchangeModelToEldezaPublisherFactory shares
		/// the properties publisher with the products stage.
		/// </summary>
		private readonly IProductContentPublisher _productContentPublisher;
		private readonly IProjectAssignedProductInstancesPublisher _projectAssignedProductInstancesPublisher;
		private readonly IPropertiesPublisher _propertiesPublisher;
		private readonly IProductInstanceReferencesPublisher _productInstanceReferencesPublisher;

		public ExchangeModelProductInstancesPublisher(
			IProductContentPublisher productContentPublisher,
			IProjectAssignedProductInstancesPublisher projectAssignedProductInstancesPublisher,
			IPropertiesPublisher propertiesPublisher,
			IProductInstanceReferencesPublisher productInstanceReferencesPublisher)
		{
			Guard.ThrowIf.Argument.IsNull(productContentPublisher);
			Guard.ThrowIf.Argument.IsNull(projectAssignedProductInstancesPublisher);
			Guard.ThrowIf.Argument.IsNull(propertiesPublisher);
			Guard.ThrowIf.Argument.IsNull(productInstanceReferencesPublisher);
			_productContentPublisher = productContentPublisher;
			_projectAssignedProductInstancesPublisher = projectAssignedProductInstancesPublisher;
			_propertiesPublisher = propertiesPublisher;
			_productInstanceReferencesPublisher = productInstanceReferencesPublisher;
		}
		
		/// <summary>
		/// Returns true only when the diagnostic log holds no errors after every step, including
		/// errors logged before this call.
		/// </summary>
		public bool TryPublish(
			RepositoryWriteAccess access,
			ExchangeModelStructure modelStructure,
			ExchangeModelMatch match,
			ProductsPublication productsPublication,
			OperationDiagnosticLog operationDiagnosticLog)
		{
			Guard.ThrowIf.Argument.IsNull(modelStructure);
			Guard.ThrowIf.Argument.IsNull(match);
			Guard.ThrowIf.Argument.IsNull(productsPublication);
			Guard.ThrowIf.Argument.IsNull(operationDiagnosticLog);

			// Both instance publishers run before the first error check, so one pass collects the
			// problems of both kinds of instance.
			var contentInstances = _productContentPublisher.Publish(access, modelStructure, productsPublication, match.Content, operationDiagnosticLog);
			var projectAssignedInstances = _projectAssignedProductInstancesPublisher.Publish(access, modelStructure, productsPublication, match.ProjectAssignedInstances, operationDiagnosticLog);
			// Properties and references need both mappings complete, so any error here stops
			// publishing before they run.
			if (operationDiagnosticLog.Errors.Any())
				return false;

			// Joins the two exchange-to-repository instance maps so that later steps handle all
			// instances in one pass.
			var allInstances = PublishedObjects.Combine<IReadOnlyExchangeProductInstance, IProductInstance>(contentInstances, projectAssignedInstances);
			_propertiesPublisher.PublishProductInstanceProperties(modelStructure, allInstances, operationDiagnosticLog);
			// This call is not given the diagnostic log, so the flag returned below comes only
			// from entries added by the other steps.
			_productInstanceReferencesPublisher.Publish(modelStructure, allInstances, productsPublication.Products);
			return operationDiagnosticLog.Errors.Any() is false;
		}
	}
}
