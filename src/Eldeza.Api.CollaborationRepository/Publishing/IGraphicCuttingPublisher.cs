/*
 * Contract for the last publishing stage, which works on already published products.
 */
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Eldeza.Api.CollaborationRepository.Mapping;
using Eldeza.Api.Model;
using Eldeza.Api.Model.Output;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Api.CollaborationRepository.Publishing
{
	internal interface IGraphicCuttingPublisher
	{
		/// <summary>
		/// Reports failures through operationDiagnosticLog only, since it returns nothing.
		/// </summary>
		void Publish(RepositoryWriteAccess access, ExchangeModelStructure modelStructure, ReadOnlyDictionary<IReadOnlyExchangeProduct, IProduct> publishedProducts, OperationDiagnosticLog operationDiagnosticLog);
	}
}
