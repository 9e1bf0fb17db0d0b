/*
 * Declares the step that writes exchange-model products into the repository.
 */
using Eldeza.Api.CollaborationRepository.Matching;
using Eldeza.Api.CollaborationRepository.Resources;
using Eldeza.Api.Model;
using Eldeza.Api.Model.Output;
using Eldeza.Api.CollaborationRepository.Mapping;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;

namespace Eldeza.Api.CollaborationRepository.Publishing;

/// <summary>
/// Публикует изделия модели обмена.
/// </summary>
internal interface IProductsPublisher
{
    /// <summary>
    /// Takes the matched products, which are read-only repository products keyed by exchange
    /// product, and the published family descriptions keyed by FamilyFacadeId. It returns editable
    /// IProduct objects under the same exchange keys, the key and value types that the property,
    /// reference and segment publishers take as published products. Problems are reported into the
    /// diagnostic log.
    /// </summary>
    ConstantDictionary<IReadOnlyExchangeProduct, IProduct> Publish(RepositoryWriteAccess access, ExchangeModelStructure modelStructure, ReadOnlyDictionary<IReadOnlyExchangeProduct, IReadOnlyProduct> matchedProducts, ReadOnlyDictionary<FamilyFacadeId, IFamilyDescription> publishedFamilyDescriptions, OperationDiagnosticLog operationDiagnosticLog);
}
