/*
 * Builds IProductsWithIfcMappingProfileData for products declared with
 * IProductWithIfcMappingProfileDescription, pairing each product's id and name with the schema
 * versions it can map. ConfigureRouter selects those products and keeps only the description
 * collection. CreateData projects each description on its own into an
 * IfcMappingProfileProductData, collected in input order into a constant list.
 */
using Eldeza.DataCacheControllers.RepositoryDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Guard;
using Eldeza.Bim.Descriptions;

namespace Eldeza.Bim.CacheControllers;

[RepositoryDataCacheController]
internal sealed class ConcurrentProductsWithIfcMappingProfileOptionCacheController
    : IConcurrentRepositoryCacheController
    <
        IReadOnlyCollection<IProductWithIfcMappingProfileDescription>,
        IProductsWithIfcMappingProfileData
    >
{
    public IProductsWithIfcMappingProfileData CreateData(
        IReadOnlyCollection<IProductWithIfcMappingProfileDescription> data)
    {
        Guard.ThrowIf.Argument.IsNull(data);

        return new ProductsWithIfcMappingProfileData(
            data.Select(
                    description =>
                        {
                            // Only versioned profiles that own at least one class translation rule
                            // count; the hash set drops repeated owners and makes the membership
                            // test below a hash lookup.
                            var versionedProfileIdsWithRules = description
                                .ClassTranslationRules
                                .Select(rule => rule.OwningVersionedProfileId)
                                .ToHashSet();
                                
                            // Example: rules owned by profiles A, A and B give {A, B}; profiles A
                            // (version 1), B (version 2) and C (version 3) then yield versions 1
                            // and 2. A product without rules gets no schema versions.
                            var schemaVersions = description
                                .SchemaVersionProfiles
                                .Where(profile => 
                                    versionedProfileIdsWithRules.Contains(profile.FamilyId))
                                .Select(profile => profile.SchemaVersion)
                                .ToConstantSet();
                            
                            return new IfcMappingProfileProductData(
                                new ProductId(description.Id),
                                description.ProductName.Name,
                                schemaVersions);
                        })
                .ToConstantList());
    }

    public IRepositoryDescriptionRouter
    <
        IReadOnlyCollection<IProductWithIfcMappingProfileDescription>
    > ConfigureRouter(
        IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router);

        return router
            .With(selector =>
                selector
                    .SelectProducts<IProductWithIfcMappingProfileDescription>())
            .SelectLightweight(data => data.Item1);
    }
}
