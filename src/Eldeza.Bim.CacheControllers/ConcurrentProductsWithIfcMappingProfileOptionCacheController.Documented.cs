using System.Collections.Generic;
using System.Linq;
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.RepositoryDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.IfcMapping;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Extensions;

namespace Eldeza.Bim.CacheControllers
{
    /// <summary>
    /// An implementation of the concurrent cache controller for producing <see cref="IProductsWithIfcMappingProfileData"/> collections data.
    /// </summary>
    [RepositoryDataCacheController]
    internal sealed class ConcurrentProductsWithIfcMappingProfileOptionCacheController : IConcurrentRepositoryCacheController<IReadOnlyCollection<IProductWithIfcMappingProfileDescription>, IProductsWithIfcMappingProfileData>
    {
        #region IConcurrentRepositoryCacheController<IReadOnlyCollection<IProductWithIfcMappingProfileDescription>,IProductsWithIfcMappingProfileData> methods
        /// <summary>
        /// Creates a data object using the given <paramref name="data"/> data object.
        /// </summary>
        /// <param name="data">The data object from that the cached data is created.</param>
        /// <returns>
        /// A data object created using the given <paramref name="data"/> object.
        /// </returns>
        public IProductsWithIfcMappingProfileData CreateData(IReadOnlyCollection<IProductWithIfcMappingProfileDescription> data)
        {
            // An empty collection yields an empty product list, not null.
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));

            // The builder is sized to the number of descriptions because each description adds
            // exactly one product entry.
            var builder = ConstantList.CreateBuilder<IfcMappingProfileProductData>(data.Count);

            foreach (var d in data)
            {
                builder.Add(CreateIfcMappingProfileProductData(d));
            }

            // MoveToConstant hands the builder's contents to the constant list, so the builder is
            // not used afterward.
            return new ProductsWithIfcMappingProfileData(builder.MoveToConstant());
        }

        /// <summary>
        /// Configures the given <paramref name="router"/> router so that it will provide
        /// the controller with the necessary data.
        /// </summary>
        /// <param name="router">
        /// A router which must be configured to be able to provide the controller with
        /// the necessary data.
        /// </param>
        /// <returns>
        /// An instance of the same type as <paramref name="router"/>
        /// to which the description has already been added and is configured to pass
        /// the controller a read-only collection of <see cref="IProductWithIfcMappingProfileDescription"/> type descriptions.
        /// </returns>
        public IRepositoryDescriptionRouter<IReadOnlyCollection<IProductWithIfcMappingProfileDescription>> ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router)
        {
            Guard.ThrowIf.Argument.IsNull(router, nameof(router));

            // Every product that carries this description is routed, including products whose
            // mapping ends up with no schema versions.
            return router
                .With<IProductWithIfcMappingProfileDescription>(selector => selector.SelectProducts<IProductWithIfcMappingProfileDescription>())
                .SelectLightweight(data => data.Item1);
        }

        private static IfcMappingProfileProductData CreateIfcMappingProfileProductData(IProductWithIfcMappingProfileDescription description)
        {
            // Rules are grouped by the profile they belong to, so each profile below can find its
            // rules by FamilyId without rescanning the whole rule list.
            var ruleGroups = description.ClassTranslationRules.ToLookup(rule => rule.OwningVersionedProfileId);

            var schemaVersionToClassMappings = new Dictionary<IfcVersion, ConstantSet<IfcObjectClass>.Builder>();
            foreach (var profile in description.SchemaVersionProfiles)
            {
                // A profile with no rules adds no schema version at all, so that version stays
                // absent from the supported set instead of appearing with an empty class set.
                if (!ruleGroups.Contains(profile.FamilyId))
                    continue;

                // Several profiles can share a schema version; their classes merge into one set.
                // For example, two profiles for the same version with rules for classes A,B and
                // B,C give {A,B,C} for that version.
                var mappings = schemaVersionToClassMappings.GetOrAdd(profile.SchemaVersion, () => ConstantSet.CreateBuilder<IfcObjectClass>(0));
                foreach (var rule in ruleGroups[profile.FamilyId])
                {
                    mappings.Add(rule.IfcClass);
                }
            }

            // Both builders are filled from the same loop, so the supported versions are exactly
            // the keys of the mapping dictionary.
            var mappingsBuilder = ConstantDictionary.CreateBuilder<IfcVersion, ConstantSet<IfcObjectClass>>(schemaVersionToClassMappings.Count);
            var supportedVersionBuilder = ConstantSet.CreateBuilder<IfcVersion>(schemaVersionToClassMappings.Count);
            foreach (var mapping in schemaVersionToClassMappings)
            {
                mappingsBuilder.Add(mapping.Key, mapping.Value.MoveToConstant());
                supportedVersionBuilder.Add(mapping.Key);
            }

            return new IfcMappingProfileProductData(new ProductId(description.Id), description.ProductName.Name, supportedVersionBuilder.MoveToConstant(), mappingsBuilder.MoveToConstant());
        }
#endregion
    }
}
