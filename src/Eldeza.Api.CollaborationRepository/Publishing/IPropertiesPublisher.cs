/*
 * Declares the step that writes exchange property values into repository objects that other
 * publishers have already written.
 */
using Eldeza.Api.CollaborationRepository.Mapping;
using Eldeza.Api.CollaborationRepository.Resources;
using Eldeza.Api.Model;
using Eldeza.Api.Model.Output;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Common.Guard;

namespace Eldeza.Api.CollaborationRepository.Publishing;

/// <summary>
/// Записывает значения свойств модели обмена в объекты репозитория.
/// </summary>
internal interface IPropertiesPublisher
{
    /// <summary>
    /// Works on products keyed by their exchange product. Nothing is returned, so results are
    /// reported only through the diagnostic log.
    /// </summary>
    void PublishProductProperties(ExchangeModelStructure modelStructure, ReadOnlyDictionary<IReadOnlyExchangeProduct, IProduct> publishedProducts, OperationDiagnosticLog operationDiagnosticLog);

    /// <summary>
    /// Does the same as the product case for product instances, keyed by their exchange instance.
    /// </summary>
    void PublishProductInstanceProperties(ExchangeModelStructure modelStructure, ReadOnlyDictionary<IReadOnlyExchangeProductInstance, IProductInstance> publishedInstances, OperationDiagnosticLog operationDiagnosticLog);
}
