/*
 * Declares the step that publishes the products an exchange model's instances refer to. It builds
 * on products and family descriptions published before it. Both arrive as read-only dictionaries:
 * one maps an exchange product to its repository product, the other maps a family facade id to its
 * family description.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.Api.CollaborationRepository.Mapping;
using Eldeza.Api.CollaborationRepository.Matching;
using Eldeza.Api.Model;
using Eldeza.Api.Model.Output;
using Eldeza.Api.Repository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Api.CollaborationRepository.Publishing;

/// <summary>
/// Публикует изделия, на которые ссылаются экземпляры модели обмена.
/// </summary>
internal interface IInstancedProductsPublisher
{
    /// <summary>
    /// Returns a constant dictionary from each exchange product to the repository product published
    /// for it, alongside the operation diagnostic log passed in.
    /// </summary>
    ConstantDictionary<IReadOnlyExchangeProduct, IProduct> Publish(RepositoryWriteAccess access, ExchangeModelStructure modelStructure, ExchangeModelMatch match, ReadOnlyDictionary<IReadOnlyExchangeProduct, IProduct> publishedProducts, ReadOnlyDictionary<FamilyFacadeId, IFamilyDescription> publishedFamilyDescriptions, OperationDiagnosticLog operationDiagnosticLog);
}
