using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

using Prisarix;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Eldeza.ServerUtils;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.BasicData.ParameterGroups;
using Eldeza.ModelsRepository.BasicData.PredefinedFamilies.Families;
using Eldeza.ModelsRepository.BasicData.ParameterGroups.VisibilityProviders;
using Eldeza.ModelsRepository.BasicData.ParameterGroups.BreadCrumbProviders;
using Eldeza.ModelsRepository.BasicData.ParameterGroups.DynamicOptionsProviders;
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage
{
    /// <summary>
    /// One instance per application lifetime scope, so every consumer in that scope shares this
    /// lookup.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentAdditionalPropertiesBuilder : IConcurrentAdditionalPropertiesBuilder
    {
        private readonly Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<DataProvider.FamilyFacadeId, IFamilyAdditionalPropertiesBuilder> _familyBuilders;

        public ConcurrentAdditionalPropertiesBuilder(IReadOnlyList<IFamilyAdditionalPropertiesBuilder> builders)
        {
            // A null list is rejected here, but an empty list still yields an empty lookup.
            Guard.ThrowIf.Argument.IsNull(builders, nameof(builders));

            // Each builder is keyed by its FacadeId, so one builder is looked up per family. If
            // two builders share an id, the result depends on ToConstantDictionary's duplicate
            // handling.
            this._familyBuilders = builders.ToConstantDictionary(builder => builder.FacadeId);
        }
    }
}
