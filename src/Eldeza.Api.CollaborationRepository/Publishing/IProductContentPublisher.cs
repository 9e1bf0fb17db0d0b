/*
 * Declares the step that writes the nested instances of exchange products. Publish works from a
 * ProductsPublication and a ProductInstancesMatch, writes through the write access and logs to the
 * diagnostic log. It returns the written instances keyed by exchange instance, the same key and
 * value types that the property and reference publishers take.
 */
using Eldeza.Api.CollaborationRepository.Mapping;
using Eldeza.Api.CollaborationRepository.Matching;
using Eldeza.Api.Model;
using Eldeza.Api.Model.Output;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Api.CollaborationRepository.Publishing;

/// <summary>
/// Публикует содержимое (вложенные экземпляры) изделий модели обмена.
/// </summary>
internal interface IProductContentPublisher
{
    ConstantDictionary<IReadOnlyExchangeProductInstance, IProductInstance> Publish(RepositoryWriteAccess access, ExchangeModelStructure modelStructure, ProductsPublication productsPublication, ProductInstancesMatch matchedContent, OperationDiagnosticLog operationDiagnosticLog);
}
