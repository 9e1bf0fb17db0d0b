/*
 * Declares the step that pairs exchange-model products with products already in the repository.
 * Match reads through a read access, takes the model structure and adds its diagnostics to the
 * given log. It returns the pairs keyed by exchange product.
 */
using Eldeza.Api.CollaborationRepository.Mapping;
using Eldeza.Api.CollaborationRepository.Serialization;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using System.ComponentModel;
using System.Linq;
using Eldeza.Api.Model;
using Eldeza.Api.Model.Output;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Api.CollaborationRepository.Matching;

/// <summary>
/// Сопоставляет изделия модели обмена с изделиями репозитория.
/// </summary>
internal interface IProductMatcher
{
    ConstantDictionary<IReadOnlyExchangeProduct, IReadOnlyProduct> Match(IRepositoryReadAccess access, ExchangeModelStructure modelStructure, OperationDiagnosticLog operationDiagnosticLog);
}
