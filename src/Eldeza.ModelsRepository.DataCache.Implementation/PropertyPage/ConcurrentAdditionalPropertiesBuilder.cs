/*
 * Maps each family facade to its additional-properties builder. The injected builders are indexed
 * by their FacadeId once, at construction, so each request is a single dictionary lookup. The
 * request is passed on to the matching builder with its family ids and read connection. A facade
 * with no registered builder gets an empty list instead of an error.
 */
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

using Prisarix;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Eldeza.ServerUtils;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.PropertyPage;

namespace Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentAdditionalPropertiesBuilder : IConcurrentAdditionalPropertiesBuilder
    {
        /// <summary>
        /// Keyed by each builder's FacadeId; the field is readonly, so the set of handled facades
        /// is fixed after construction.
        /// </summary>
        private readonly Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<DataProvider.FamilyFacadeId, IFamilyAdditionalPropertiesBuilder> _familyBuilders;

        public ConcurrentAdditionalPropertiesBuilder(IReadOnlyList<IFamilyAdditionalPropertiesBuilder> builders)
        {
            Guard.ThrowIf.Argument.IsNull(builders, nameof(builders));

            this._familyBuilders = builders.ToConstantDictionary(builder => builder.FacadeId);
        }

        /// <summary>
        /// The additional properties of the facade's builder; none when no builder handles the facade.
        /// </summary>
        public IReadOnlyList<IPropertyDescriptionData> BuildAdditionalProperties(
            DataProvider.FamilyFacadeId facadeId,
            IReadOnlyList<DataProvider.FamilyId> familyIds,
            Connection.IRepositoryReadConnection readConnection)
        {
            // Both arguments are checked before the lookup, so a null still throws even when no
            // builder handles the facade.
            Guard.ThrowIf.Argument.IsNull(familyIds, nameof(familyIds));
            Guard.ThrowIf.Argument.IsNull(readConnection, nameof(readConnection));
            // On a miss, Array.Empty returns a shared zero-length array, so unknown facades cost
            // no allocation.
            return _familyBuilders.TryGetValue(facadeId, out var builder)
                ? builder.BuildAdditionalProperties(familyIds, readConnection)
                : System.Array.Empty<IPropertyDescriptionData>();
        }
    }
}
