/*
 * Builds a cache-less data entry for a parametric graphic family. Create checks that the family is
 * an IParametricGraphic, gets a family composition over the repository connection, evaluates that
 * composition's parametric graphic variables, and wraps them with an empty grip group list and the
 * family's own cache entry. When the family id has an empty context, the composition comes from
 * the product with that model id. Otherwise it comes from the product instance returned by
 * GetBottomInstanceId. If either lookup fails, an InvalidOperationException is thrown instead of
 * returning an empty entry.
 */
#nullable enable
namespace Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating
{
    using Core.Container.Attributes;
    using Core.Container.LifetimeScopes;
    using ModelsRepository;
    using ModelsRepository.BasicData;
    using ModelsRepository.Connection;
    using ModelsRepository.DataCache;
    using ModelsRepository.DataCache.ParametricModeling;
    using ModelsRepository.DataProvider;
    using ModelsRepository.PredefinedFamilies;
    using ModelsRepository.Products;
    using Prisarix.Common.Guard;
    using System;

    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class ParametricGraphicDataCreator : IDrawableFamilyDataCreator
    {
        /// <summary>
        /// Reports IParametricGraphic as the family interface this creator handles; Create throws
        /// for any family that does not implement it.
        /// </summary>
        public Type FamilyInterfaceType => typeof(IParametricGraphic);

        public IDataCacheEntry<IDrawableFamilyData> Create(IDrawable family, IRepositoryReadAccess readConnection)
        {
            ThrowIf.Argument.IsNull(readConnection, nameof(readConnection));
            ThrowIf.Argument.IsNull(family, nameof(family));

            if (family is not IParametricGraphic familyFacade)
                throw new InvalidOperationException($"Unsupported type: {family.GetType()}");

            var familyCache = CachelessDataCacheEntry.FromFamily(familyFacade);
            var familyId = familyFacade.FamilyId;

            // Which composition is evaluated depends on the context: an empty context uses the
            // product named by ModelId, and any other context uses the instance from
            // GetBottomInstanceId.
            var variables
                = (familyId.IsContextEmpty
                    ? GetComponent(readConnection, familyId.ModelId)
                    : GetComponentInstance(readConnection, familyId.GetBottomInstanceId()))
                .EvaluateParametricGraphicVariables();

            return CachelessDataCacheEntry.FromData(
                familyId.AsUntyped(),
                new ParametricGraphicData(
                    Array.Empty<IDataCacheEntry<Eldeza.ModelsRepository.BasicData.Grips.GripGroup>>(),
                    familyCache,
                    variables));
        }

        /// <summary>
        /// Throws when the connection cannot find the instance, so an unresolved context id
        /// surfaces as an error rather than as empty variables.
        /// </summary>
        private static IReadOnlyFamilyComposition GetComponentInstance(IRepositoryReadAccess connection, ProductInstanceId productInstanceId)
        {
            if (!connection.TryGetProductInstance(productInstanceId, out var productInstance))
                throw new InvalidOperationException($"Can't open component instance with id {productInstanceId}");
            return productInstance.AsFamilyComposition();
        }

        /// <summary>
        /// Same contract as GetComponentInstance, but it looks up a product by model id; a missing
        /// product throws.
        /// </summary>
        private static IReadOnlyFamilyComposition GetComponent(IRepositoryReadAccess connection, ModelId componentId)
        {
            if (!connection.TryGetProduct(componentId, out var product))
                throw new InvalidOperationException($"Can't open component with id {componentId}");
            return product.AsFamilyComposition();
        }
    }
}
