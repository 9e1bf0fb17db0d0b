/*
 * Ensures a repository product has a family for each requested facade id, adding any missing
 * family from the published family descriptions and reporting each one that cannot be added.
 */
using System.Collections.Generic;
using System.Linq;
namespace Eldeza.Api.CollaborationRepository.Publishing;

using Eldeza.Api.CollaborationRepository.Resources;
using Eldeza.Api.Model;
using Eldeza.Api.Model.Output;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Common.CodeConventions.Attributes;

internal static class ProductFamilies
{
    [SideEffects]
    public static void AddMissing(RepositoryWriteAccess access, IProduct product, IEnumerable<FamilyFacadeId> familyFacadeIds, ReadOnlyDictionary<FamilyFacadeId, IFamilyDescription> publishedFamilyDescriptions, OperationDiagnosticLog operationDiagnosticLog)
    {
        Guard.ThrowIf.Argument.IsNull(product);
        Guard.ThrowIf.Argument.IsNull(familyFacadeIds);
        Guard.ThrowIf.Argument.IsStructNotInitialized(publishedFamilyDescriptions.IsValid);
        Guard.ThrowIf.Argument.IsNull(operationDiagnosticLog);

        // Each facade id is checked independently. A failure for one is logged and the loop moves
        // on to the next, so a single call may add some families and report others.
        foreach (var familyFacadeId in familyFacadeIds)
        {
            var products = product.AsReadOnly();

            // A facade that already has at least one family on the product is skipped without a
            // lookup.
            if (!products.GetFamilies(familyFacadeId).Any())
            {
                if (!publishedFamilyDescriptions.TryGetValue(familyFacadeId, out var familyDescription))
                {
                    operationDiagnosticLog.Report(Diagnostics.FamilyDescriptionNotFound(product.Id, familyFacadeId), OutputLevel.Error);

                    continue;
                }

                // The product is fetched again from the write access with the Available strategy,
                // and the family is added to that object, not to the product passed in.
                var editableProduct = access.GetProduct(product.ProductId, ObjectAccessStrategy.Available);

                if (!editableProduct.TryAddFamily(familyDescription, out _))
                {
                    operationDiagnosticLog.Report(Diagnostics.FamilyAddFailed(familyFacadeId, product.Id), OutputLevel.Error);

                    continue;
                }
            }
        }
    }
}
