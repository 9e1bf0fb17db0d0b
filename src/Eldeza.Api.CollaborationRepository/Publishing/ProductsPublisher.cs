/*
 * Maps each exchange product in the model structure to a writable repository product, creating or
 * updating products where needed. A product that is not a new exchange product must already have a
 * match, otherwise publishing throws. New exchange products reuse their matched repository product
 * or get a fresh one. They then have missing families added, excluded families removed and their
 * key and ordinary properties checked, with problems reported to the diagnostic log. The returned
 * map has one entry per product in the structure.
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

namespace Eldeza.Api.CollaborationRepository.Publishing
{
    internal sealed class ProductsPublisher : IProductsPublisher
    {
        public ConstantDictionary<IReadOnlyExchangeProduct, IProduct> Publish(
            RepositoryWriteAccess access,
            ExchangeModelStructure modelStructure,
            ReadOnlyDictionary<IReadOnlyExchangeProduct, IReadOnlyProduct> matchedProducts,
            ReadOnlyDictionary<FamilyFacadeId, IFamilyDescription> publishedFamilyDescriptions,
            OperationDiagnosticLog operationDiagnosticLog)
        {
            ThrowIf.Argument.IsNull(modelStructure, nameof(modelStructure));
            ThrowIf.Argument.IsStructNotInitialized(matchedProducts.IsValid, nameof(matchedProducts));
            ThrowIf.Argument.IsStructNotInitialized(publishedFamilyDescriptions.IsValid, nameof(publishedFamilyDescriptions));
            ThrowIf.Argument.IsNull(operationDiagnosticLog, nameof(operationDiagnosticLog));

            // The map is keyed by the exchange product object itself through reference equality,
            // so any Equals override on exchange products is ignored. The builder is presized to
            // the number of products.
            var builder = ConstantDictionary.CreateBuilder<IReadOnlyExchangeProduct, IProduct>(
                modelStructure.Products.Count, ReferenceEqualityComparer.Instance);
            foreach (var exchangeProduct in modelStructure.Products)
            {
                // A matched product is fetched again through the write access, so the map holds
                // the writable IProduct rather than the IReadOnlyProduct from matching.
                IProduct? repositoryProduct = matchedProducts.TryGetValue(exchangeProduct, out var matchedProduct)
                    ? access.GetProduct(matchedProduct.ProductId)
                    : null;
                // Products that are not new exchange products are recorded as they are and never
                // modified here. Their entry can only come from a match.
                if (exchangeProduct is not IReadOnlyNewExchangeProduct newProduct)
                {
                    builder.Add(exchangeProduct, repositoryProduct ?? throw new InvalidOperationException(
                        "Existing product must be matched by its address before publishing."));
                    continue;
                }

                // A new exchange product with a match updates that repository product. Without a
                // match, a new product is created and then published in place.
                IProduct publishedProduct = repositoryProduct ?? access.NewProduct();
                PublishProduct(access, newProduct, publishedProduct, publishedFamilyDescriptions,
                    operationDiagnosticLog);
                builder.Add(exchangeProduct, publishedProduct);
            }

            return builder.MoveToConstant();
        }

        private void PublishProduct(
            RepositoryWriteAccess access,
            IReadOnlyNewExchangeProduct exchangeProduct,
            IProduct product,
            ReadOnlyDictionary<FamilyFacadeId, IFamilyDescription> publishedFamilyDescriptions,
            OperationDiagnosticLog operationDiagnosticLog)
        {
            // Both family steps run before the property checks, so the checks see the product's
            // families as changed here.
            ProductFamilies.AddMissing(access, product,
                exchangeProduct.FamilyDescriptions.Select(description => new FamilyFacadeId(description.Id.ToGuid())),
                publishedFamilyDescriptions, operationDiagnosticLog);
            RemoveFamilies(access, exchangeProduct, product, operationDiagnosticLog);

            // Missing key properties are an error while missing ordinary properties are only a
            // warning. Both checks always run, so one product can log both.
            if (!PropertyLookup.ContainsAll(product, exchangeProduct.KeyProperties))
            {
                operationDiagnosticLog.Report(Resources.Diagnostics.ProductKeyPropertiesNotFound(product.Id),
                    OutputLevel.Error);
            }

            if (!PropertyLookup.ContainsAll(product, exchangeProduct.Properties))
            {
                operationDiagnosticLog.Report(Resources.Diagnostics.ProductPropertiesNotFound(product.Id), OutputLevel.Warning);
            }
        }

        private void RemoveFamilies(
            RepositoryWriteAccess access,
            IReadOnlyNewExchangeProduct exchangeProduct,
            IProduct product,
            OperationDiagnosticLog operationDiagnosticLog)
        {
            foreach (var excludedDescription in exchangeProduct.ExcludedFamilyDescriptions)
            {
                RemoveFamilyIfNeed(access, product, new FamilyFacadeId(excludedDescription.Id.ToGuid()),
                    operationDiagnosticLog);
            }
        }

        /// <summary>
        /// Only families actually present on the product are touched. A family that is not found is
        /// skipped silently, and only a removal the repository refuses is logged as an error.
        /// </summary>
        private void RemoveFamilyIfNeed(
            RepositoryWriteAccess access,
            IProduct product,
            FamilyFacadeId familyFacadeId,
            OperationDiagnosticLog operationDiagnosticLog)
        {
            // The product is looked up again by its ProductId instead of using the passed object,
            // and the removal is done on that looked-up product.
            var repositoryProduct = access.GetProduct(product.ProductId);
            var family = repositoryProduct.FirstOrDefaultFamily(familyFacadeId);
            if (family.HasValue && !repositoryProduct.TryRemoveFamily(family.Value))
            {
                operationDiagnosticLog.Report(Resources.Diagnostics.FamilyRemoveFailed(familyFacadeId, product.Id),
                    OutputLevel.Error);
            }
        }
    }
}
