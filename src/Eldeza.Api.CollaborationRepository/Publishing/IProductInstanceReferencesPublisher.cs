/*
 * Declares the step that sets the references between product instances that have already been
 * written.
 */
using System.Linq.Expressions;
using Eldeza.Api.CollaborationRepository.Mapping;
using Eldeza.Api.CollaborationRepository.Serialization;
using Eldeza.Api.Model;
using Eldeza.Api.Model.Output;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Api.CollaborationRepository.Publishing;

/// <summary>
/// Публикует ссылки экземпляров изделий друг на друга.
/// </summary>
internal interface IProductInstanceReferencesPublisher
{
    /// <summary>
    /// Takes no write access and no diagnostic log, and returns nothing. It works only on the
    /// instances and products given in the two published dictionaries, each keyed by its exchange
    /// counterpart.
    /// </summary>
    void Publish(ExchangeModelStructure modelStructure, ReadOnlyDictionary<IReadOnlyExchangeProductInstance, IProductInstance> publishedInstances, ReadOnlyDictionary<IReadOnlyExchangeProduct, IProduct> publishedProducts);
}
