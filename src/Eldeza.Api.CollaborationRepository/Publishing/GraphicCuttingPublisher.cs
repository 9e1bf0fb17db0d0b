/*
 * Configures graphic cutting for every linear product in the exchange model. For each one it finds
 * the repository product that was published for it and passes one fixed cutting setting. A failure
 * is reported for that product and the loop goes on with the rest. There is no return value, so
 * the caller learns of failures only through the diagnostic log.
 */
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;
using Eldeza.Api.CollaborationRepository.Mapping;
using Eldeza.Api.CollaborationRepository.Resources;
using Eldeza.Api.Model;
using Eldeza.Api.Model.Output;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Eldeza.Repeater.GraphicCutting;
using Prisarix.Common.Guard;
using Eldeza.Api.Repository;

namespace Eldeza.Api.CollaborationRepository.Publishing
{
	[SingleInstance(typeof(IGraphicCuttingPublisher))]
	internal sealed class GraphicCuttingPublisher : IGraphicCuttingPublisher
	{
		/// <summary>
		/// Moves the cut start by 2 × Meter.Epsilon; one settings object is shared by every
		/// configure call.
		/// </summary>
		private static readonly MeshCuttingAdditionalSettings PipeCapsPreservingMeshCutting = new ()
		{
			CutStartOffset = 2 * Meter.Epsilon
		};

		private readonly ApiGraphicCuttingConfigurator _graphicCuttingConfigurator;

		public GraphicCuttingPublisher(ApiGraphicCuttingConfigurator graphicCuttingConfigurator)
		{
			Guard.ThrowIf.Argument.IsNull(graphicCuttingConfigurator);
			_graphicCuttingConfigurator = graphicCuttingConfigurator;
		}


		public void Publish(RepositoryWriteAccess access, ExchangeModelStructure modelStructure, ReadOnlyDictionary<IReadOnlyExchangeProduct, IProduct> publishedProducts, OperationDiagnosticLog operationDiagnosticLog)
		{
			Guard.ThrowIf.Argument.IsNull(modelStructure);
			// publishedProducts is a struct, so the check rejects an uninitialized default value
			// in place of a null check.
			Guard.ThrowIf.Argument.IsStructNotInitialized(publishedProducts.IsValid, nameof(publishedProducts));
			Guard.ThrowIf.Argument.IsNull(operationDiagnosticLog);
			foreach (var exchangeLinearProduct in modelStructure.LinearProducts)
			{
				// Looks up the repository product by its exchange product, so each linear product
				// needs a published counterpart.
				var product = publishedProducts.Get(exchangeLinearProduct);
				if (!_graphicCuttingConfigurator.TryConfigure(access, product, PipeCapsPreservingMeshCutting, out var failureReason))
				{
					operationDiagnosticLog.Report(Resources.Diagnostics.GraphicCuttingFailed(exchangeLinearProduct, failureReason));
				}
			}
		}


	}
}
