/*
 * Turns the description data of the selected families into one property-page object description.
 * Build clears the property value cache registry and keeps one running order counter across all
 * families. For each family whose cache entry has data, it builds property descriptions, giving
 * properties with no stored order the next counter values so they sort after every stored order
 * and after earlier families. Categories are used only when the properties carry more than one
 * category name, and the category index map then follows property order. Each property gets a
 * cached value provider, a context menu and state flags, and may be replaced by a composite
 * mapping.
 */
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PropertyPage.Resources;
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.ModelsRepository.PropertyPage
{
    [Core.Container.Attributes.InstancePerRequest(
        typeof(Core.Container.LifetimeScopes.IProjectLifetimeTag))]
    internal sealed class FamilyDescriptionBuilder : IFamilyDescriptionBuilder
    {
        private readonly ICompositePropertyDescriptionMap _compositePropertyDescriptionMap;
        private readonly IFamilyContextMenuItemsBuilder _familyContextMenuItemsBuilder;
        private readonly IConcurrentPropertyValueCacheRegistry _propertyValueCacheRegistry;

        public FamilyDescriptionBuilder(
            ICompositePropertyDescriptionMap compositePropertyDescriptionMap,
            IFamilyContextMenuItemsBuilder familyContextMenuItemsBuilder,
            IConcurrentPropertyValueCacheRegistry propertyValueCacheRegistry)
        {
            Guard.ThrowIf.Argument.IsNull(propertyValueCacheRegistry);
            Guard.ThrowIf.Argument.IsNull(familyContextMenuItemsBuilder);
            Guard.ThrowIf.Argument.IsNull(compositePropertyDescriptionMap);
            _compositePropertyDescriptionMap = compositePropertyDescriptionMap;
            _familyContextMenuItemsBuilder = familyContextMenuItemsBuilder;
            _propertyValueCacheRegistry = propertyValueCacheRegistry;
        }

        public ObjectDescription Build(SelectedObjectsDescriptionData objectsDescriptionData, IReadOnlySet<SelectionSetTuple> currentSelectionSetTuples)
        {
            Guard.ThrowIf.Argument.IsNull(currentSelectionSetTuples);
            // The registry is cleared before the null check, so value caches from the previous
            // build are dropped even when only a loading placeholder or null is returned.
            _propertyValueCacheRegistry.Clear();

            if (objectsDescriptionData is null)
            {
                // No data yet: a non-empty selection shows a Loading placeholder, while an empty
                // selection yields null.
                return !currentSelectionSetTuples.IsEmpty()
                    ? new ObjectDescription(Strings.Loading)
                    : null;
            }

            var allProperties = new List<IPropertyDescription>();
            var families = objectsDescriptionData.Families;
            bool needsCategorization = IsNeedCategorization(families);
            var propertiesOrder = objectsDescriptionData.FamiliesPropertiesOrder;
            // The highest stored order over every facade, or 0 when no orders exist, because
            // DefaultIfEmpty supplies the default int; properties without a stored order are
            // numbered upward from here.
            int maxOrderValue = propertiesOrder
                .SelectMany(item => item.Value.Values)
                .DefaultIfEmpty()
                .Max();

            foreach (var propertiesGroup in families)
            {
                if (propertiesGroup.TryGetData(out var familyDescriptionData))
                {
                    // The facade's order map is copied into a new dictionary because
                    // BuildPropertyDescriptions adds entries to it; a facade with no stored order
                    // starts from an empty map.
                    var propertiesOrderMap = propertiesOrder.TryGetValue(familyDescriptionData.FacadeId, out var facadePropertiesOrder)
                        ? facadePropertiesOrder.ToDictionary(pair => pair.Key, pair => pair.Value)
                        : new Dictionary<DataValueFieldId, int>();
                    var familyProperties = BuildPropertyDescriptions(
                        _propertyValueCacheRegistry,
                        familyDescriptionData,
                        propertiesGroup,
                        needsCategorization,
                        propertiesOrderMap,
                        maxOrderValue
                    );
                    // BuildPropertyDescriptions advances its own copy of the counter once per
                    // property, so adding the count keeps this counter in step. Example: counter 5
                    // and a family of three properties, the first with stored order 2; the other
                    // two get 7 and 8, the counter becomes 8, and the next family starts at 9.
                    maxOrderValue += familyProperties.Count;
                    allProperties.AddRange(familyProperties);
                }
            }

            var categoryIndexes = CategorizeProperties(allProperties, needsCategorization);

            var label = GetLabel(objectsDescriptionData, allProperties);

            return new ObjectDescription(allProperties, categoryIndexes, label, null);
        }

        private Dictionary<string, int> CategorizeProperties(
            IReadOnlyList<IPropertyDescription> properties,
            bool needCategorization)
        {
            var result = new Dictionary<string, int>();
            // The category collection must be filled from top to bottom according to the PropertyOrder.Order values.
            if (needCategorization)
            {
                // OrderBy is stable, so properties with equal Order keep their build order. Each
                // category gets the index of its first appearance: orders 1 Geometry, 2 Material,
                // 3 Geometry give Geometry 0 and Material 1. A property with a null PropertyOrder
                // or category name throws.
                foreach (var property in properties.OrderBy(p =>
                         {
                             Guard.ThrowIf.Variable.IsNull(p.PropertyOrder, nameof(p.PropertyOrder));
                             return p.PropertyOrder.Order;
                         }))
                {
                    var categoryName = property.CategoryName;
                    Guard.ThrowIf.Variable.IsNull(categoryName);
                    if (!result.ContainsKey(categoryName))
                    {
                        result.Add(categoryName, result.Count);
                    }
                }
            }

            return result;
        }

        private IReadOnlyList<IPropertyDescription> BuildPropertyDescriptions(
            IConcurrentPropertyValueCacheRegistry propertyValueCacheRegistry,
            IFamilyDescriptionData familyDescriptionData,
            IDataCacheEntry<IFamilyDescriptionData> propertiesGroup,
            bool needCategorization,
            Dictionary<DataValueFieldId, int> propertiesOrderMap,
            int maxOrderValue)
        {
            var result = new List<IPropertyDescription>(familyDescriptionData.Properties.Count);
            foreach (var property in familyDescriptionData.Properties)
            {
                // The counter is incremented for every property, even when TryAdd finds a stored
                // order and leaves it unchanged, which is why the caller can advance by the
                // property count.
                propertiesOrderMap.TryAdd(property.PropertyId, ++maxOrderValue);
                var propertyDescription = BuildPropertyDescription(propertyValueCacheRegistry, propertiesGroup, property, needCategorization, propertiesOrderMap);
                result.Add(propertyDescription);
            }

            return result;
        }

        private IPropertyDescription BuildPropertyDescription(
            IConcurrentPropertyValueCacheRegistry propertyValueCacheRegistry,
            IDataCacheEntry<IFamilyDescriptionData> entry,
            IPropertyDescriptionData property,
            bool needCategorization,
            Dictionary<DataValueFieldId, int> propertiesOrderMap)
        {
            var valueProvider = propertyValueCacheRegistry.GetOrCreatePropertyCache(entry, property);
            var contextMenuItems = _familyContextMenuItemsBuilder.Build(entry, property);
            // When called from BuildPropertyDescriptions the id is always found, because it was
            // added just before.
            if (!propertiesOrderMap.TryGetValue(property.PropertyId, out var order))
            {
                throw new InvalidOperationException($"Property field id {property.PropertyId} is not contained in {nameof(propertiesOrderMap)}");
            }

            // Every property gets UsageContextEnum.Additional, with the order taken from the map.
            var propertyOrder = new PropertyOrder(order, UsageContextEnum.Additional);
            // The category name is set only when categorizing, so without categorization every
            // property is uncategorized and CategorizeProperties returns an empty map; the value
            // editor is read-only exactly when the constant is not editable.
            var propertyDescription = PropertyDescription.ValueProvider.New(property.DisplayName, valueProvider)
                .WithWatermark(property.Watermark)
                .WithCategoryName(needCategorization ? property.CategoryName : null)
                .WithPropertyOrder(propertyOrder)
                .WithLockState(property.GetLockState())
                .WithEvaluationState(property.GetEvaluationState())
                .WithValueEditorReadonlyState(!property.IsConstantEditable)
                .WithContextMenu(contextMenuItems)
                .WithDescription(property.Clarification)
                .WithRangeValidValues(property.RangeValidValues)
                .Build();
            // TryMap returns null when no composite mapping applies, and then the plain
            // description is used.
            var result = _compositePropertyDescriptionMap.TryMap(propertyDescription) ?? propertyDescription;
            return result;
        }

        /// <summary>
        /// Returns true at the first property whose category name differs, ignoring case, from the
        /// first name recorded, so "Geometry" and "geometry" count as one category. Families whose
        /// entry has no data are skipped, as in Build.
        /// </summary>
        private static bool IsNeedCategorization(IReadOnlyList<IDataCacheEntry<IFamilyDescriptionData>> families)
        {
            string? categoryName = null;
            foreach (var family in families)
            {
                if (family.TryGetData(out var descriptionData))
                {
                    foreach (var property in descriptionData.Properties)
                    {
                        if (categoryName is null)
                        {
                            categoryName = property.CategoryName;
                        }
                        else if (!string.Equals(property.CategoryName, categoryName, StringComparison.OrdinalIgnoreCase))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        private static string? GetLabel(SelectedObjectsDescriptionData objectsDescriptionData, IReadOnlyList<IPropertyDescription> properties)
        {
            string? label = null;
            // The no-common-properties label appears only for a selection of more than one tuple
            // that ends up with no properties; a single tuple with no properties gets no label.
            if (properties.Count == 0 && objectsDescriptionData.SelectionSetTuples.Count > 1)
            {
                label = Strings.NoCommonProperties;
            }

            return label;
        }
    }
}
