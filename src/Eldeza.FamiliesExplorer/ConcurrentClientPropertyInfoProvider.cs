/*
 * Resolves family property identifiers to display names, value types and valid value ranges. It
 * reads from a per-project cache of family facade entries keyed by facade id. The constructor
 * fills the cache from the client repository, and every top-level data-cache-changed event refills
 * it through OnRaise. All lookups go through TryGetFamilyAndPropertyDatas, which finds the cached
 * entry, reads its current data and scans its properties for the field id. The nested adapter
 * exposes the same lookups as IPropertyValueInfoProvider. Cache entries are only added or
 * replaced, never removed.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.EventBroker;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Guard;
using NonBlocking;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.PropertyValueInfo;
using System.Collections.Generic;
using System;
using System.Threading.Tasks;
using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Extensions;

namespace Eldeza.FamiliesExplorer
{
	
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentClientPropertyInfoProvider :
        IConcurrentClientPropertyInfoProvider,
        IConcurrentEventSubscriber<IDataCacheEntry<IProjectFamilyFacadesData>, TopLevelDataCacheChangedEventArgs,
            IStraightPublishStrategy, IAnyThreadExecutorStrategy>
    {
        /// <summary>
        /// Source of the families data that fills the cache.
        /// </summary>
        private readonly IConcurrentClientRepository _clientRepository;

        // cached data
        private readonly ConcurrentDictionary<FamilyFacadeId, IDataCacheEntry<IFamilyFacadeData>> _familyDataByFamilyId =
            new();

        /// <summary>
        /// The adapter only keeps a reference to this object and reads the cache when called, so
        /// creating it before the first cache fill is harmless.
        /// </summary>
        public ConcurrentClientPropertyInfoProvider(IConcurrentClientRepository clientRepository)
        {
            ThrowIf.Argument.IsNull(clientRepository);

            _clientRepository = clientRepository;
            ValueInfoProvider = new ValueInfoProviderAdapter(this);
            UpdateFamilyDataByFamilyId();
        }

        /// <inheritdoc/>
        public IPropertyValueInfoProvider ValueInfoProvider { get; }

        /// <inheritdoc/>
        public bool TryProvideName(FamilyFieldIdInHierarchy familyFieldIdInHierarchy, [MaybeNullWhen(false)] out string name)
        {
            ThrowIf.Argument.IsNull(familyFieldIdInHierarchy);

            // The name is the facade name and the property name joined by a dot, then passed to
            // the formatter with the field's family location. For example, facade "Door" and
            // property "Width" give "Door.Width" before formatting.
            if (TryGetFamilyAndPropertyDatas(familyFieldIdInHierarchy, out var facadeData, out var propertyData))
            {
                name = PropertySubstringFormatter.GetFormattedPropertyName(facadeData.Name + '.' + propertyData.Name ,
                                                                           familyFieldIdInHierarchy.FamilyLocation);
                return true;
            }

            name = default ;
            return false;
        }

        /// <inheritdoc/>
        public bool TryProvideName(NestedFamilyFieldIdInHierarchy nestedFamilyFieldIdInHierarchy, [MaybeNullWhen(false)] out string name)
        {
            ThrowIf.Argument.IsNull(nestedFamilyFieldIdInHierarchy);

            // Each level's formatted name is joined with ':' in hierarchy order, so levels giving
            // "A.X" and "B.Y" yield "A.X:B.Y". If any level fails, the whole name fails. An empty
            // hierarchy yields an empty string and true.
            List<string> names = new(nestedFamilyFieldIdInHierarchy.IdentifiersHierarchy.Count);
            foreach (FamilyFieldIdInHierarchy familyFieldIdInHierarchy in nestedFamilyFieldIdInHierarchy.IdentifiersHierarchy)
            {
                if (!TryProvideName(familyFieldIdInHierarchy, out string? nestedName))
                {
                    name = default ;
                    return false;
                }

                names.Add(nestedName);
            }

            name = string.Join(separator: ':', names);
            return true;
        }

        /// <inheritdoc/>
        public bool IsIdentifierValid(FamilyFieldIdInHierarchy familyFieldIdInHierarchy)
        {
            ThrowIf.Argument.IsNull(familyFieldIdInHierarchy);

            return TryGetFamilyAndPropertyDatas(familyFieldIdInHierarchy, out _, out _);
        }

        private bool TryGetFamilyAndPropertyDatas(
            FamilyFieldIdInHierarchy familyFieldIdInHierarchy, [MaybeNullWhen(false)] out IFamilyFacadeData facadeData ,
            [MaybeNullWhen(false)] out IPropertyData propertyData)
        {
            // The lookup fails when the facade id is not cached, when the cached entry has no data
            // at the moment, or when no property id matches. If several properties share the field
            // id, the first one wins.
            if (_familyDataByFamilyId.TryGetValue(familyFieldIdInHierarchy.FacadeId, out var dataEntry) &&
                dataEntry.TryGetData(out facadeData))
            {
                foreach (IPropertyData data in facadeData.Properties)
                {
                    if (data.Id != familyFieldIdInHierarchy.FieldId)
                    {
                        continue;
                    }

                    propertyData = data;
                    return true;
                }
            }

            facadeData = default ;
            propertyData = default ;
            return false;
        }

        /// <summary>
        /// Infrastructure method that ensures data relevancy for holding-and-keeping properties.
        /// </summary>
        private void UpdateFamilyDataByFamilyId()
        {
            // Entries without data, or with Hidden accessibility, are never added. An entry
            // already cached for that id stays in place even if the repository now reports the
            // family as hidden.
            foreach (IDataCacheEntry<IFamilyFacadeData> facadeEntry in _clientRepository.GetFamiliesData()
                                                                                        .Facades)
            {
                if (!facadeEntry.TryGetData(out IFamilyFacadeData? facadeData) ||
                    facadeData.Accessibility == FamilyAccessibility.Hidden)
                {
                    continue; // skip not-available families as they are not able to be held even if they are references in a facade!
                }

                // A family held already keeps its entry (this version has no reference family type that a
                // later family of the same id would replace).
                if (!_familyDataByFamilyId.TryGetValue(facadeData.FacadeId, out IDataCacheEntry<IFamilyFacadeData>? dataEntry) ||
                    !dataEntry.TryGetData(out _))
                {
                    // The entry is replaced only when the id is new or the cached entry no longer
                    // holds data.
                    _familyDataByFamilyId[facadeData.FacadeId] = facadeEntry;
                }
            }
        }

        /// <summary>
        /// The cache is refilled synchronously on the raising thread and the returned task is
        /// already complete. The event pack's contents are not read. The concurrent dictionary lets
        /// lookups run while the refill is in progress.
        /// </summary>
        public Task OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
        {
            UpdateFamilyDataByFamilyId();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Exposes the outer provider's property lookup as value-type and range queries, without a
        /// cache of its own.
        /// </summary>
        private sealed class ValueInfoProviderAdapter : IPropertyValueInfoProvider
        {
            private readonly ConcurrentClientPropertyInfoProvider _propertyInfoProvider;

            public ValueInfoProviderAdapter(ConcurrentClientPropertyInfoProvider propertyInfoProvider)
            {
                ThrowIf.Argument.IsNull(propertyInfoProvider);

                _propertyInfoProvider = propertyInfoProvider;
            }

            public bool TryProvidePropertyValueType(FamilyFieldIdInHierarchy familyFieldIdInHierarchy, [MaybeNullWhen(returnValue: false)] out Type type)
            {
                ThrowIf.Argument.IsNull(familyFieldIdInHierarchy);

                if (_propertyInfoProvider.TryGetFamilyAndPropertyDatas(familyFieldIdInHierarchy, out var _, out IPropertyData? propertyData))
                {
                    // The reported type is the ValueType of the matched property's Type.
                    type = propertyData.Type.ValueType;
                    return true;
                }

                type = default ;
                return false;
            }

            public bool TryProvideRangeValidValues(FamilyFieldIdInHierarchy familyFieldIdInHierarchy, [MaybeNullWhen(returnValue: false)] out RangeValues rangeValues)
            {
                ThrowIf.Argument.IsNull(familyFieldIdInHierarchy);
                // A property whose RangeValidValues is empty counts as having no range, so the
                // method returns false even though the property exists.
                if (_propertyInfoProvider.TryGetFamilyAndPropertyDatas(familyFieldIdInHierarchy, out var _, out IPropertyData? propertyData) && !propertyData.RangeValidValues.IsEmpty())
                {
                    rangeValues = new RangeValues(propertyData.RangeValidValues, false);
                    return true;
                }

                rangeValues = default ;
                return false;
            }
        }
    }
}
