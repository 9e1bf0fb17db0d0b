/*
 * Declares the step that writes the connection points of linear segments.
 */
using System.ComponentModel;
using Eldeza.Api.CollaborationRepository.Resources;
using Eldeza.Api.Model;
using Eldeza.Api.Model.Output;
using Eldeza.Api.Repository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using Eldeza.Api.CollaborationRepository.Mapping;

namespace Eldeza.Api.CollaborationRepository.Publishing;

/// <summary>
/// Публикует точки подключения линейных сегментов.
/// </summary>
internal interface ISegmentConnectionPointsPublisher
{
    /// <summary>
    /// Takes a write access and the published products keyed by exchange product. It returns
    /// nothing and reports through the diagnostic log.
    /// </summary>
    void Publish(RepositoryWriteAccess access, ExchangeModelStructure modelStructure, ReadOnlyDictionary<IReadOnlyExchangeProduct, IProduct> publishedProducts, OperationDiagnosticLog operationDiagnosticLog);
}
