/*
 * Builds and caches a property-grid description for each item by reflecting over the item's public
 * properties and reading their property-page attributes. GetOrAddObjectDescription is the entry
 * point: on a cache miss it calls GetProviders, which gathers each named property's label,
 * category, clarification, watermark, type, range values, visibility, read-only state and default
 * value, and wraps the current value in a value provider. Each provider is wired both ways: edits
 * in the grid are written back through the property's setter, and the item's PropertyChanged
 * events push fresh state into the provider. The results then become ordered property descriptions
 * plus a category index map.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEditor.Visualization.Resources;
using Eldeza.PropertyPage;
using Eldeza.PropertyPage.CustomDescription;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.ResourceHelpers;
using Eldeza.Windows.Input.ContextMenu;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Commands;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.ExpressionEditor.Visualization.PropertyPage;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class CustomObjectDescriptionsProvider<TItem> : ICustomObjectDescriptionsProvider<TItem>
    where TItem : INotifyPropertyChanged
{
    private readonly IConcurrentResourceManagerProvider _resourceManagerProvider;

    private readonly ICompositePropertyDescriptionMap _compositePropertyDescriptionMap;

    /// <summary>
    /// One description per item instance, keyed by the item's own equality. An entry is added once
    /// and never replaced, so attribute-driven data that is read only at build time stays as it was
    /// first seen.
    /// </summary>
    private readonly Dictionary<TItem, ObjectDescription> _descriptions = new();

    public CustomObjectDescriptionsProvider(
        ICompositePropertyDescriptionMap compositePropertyDescriptionMap,
        IConcurrentResourceManagerProvider resourceManagerProvider)
    {
        ThrowIf.Argument.IsNull(resourceManagerProvider);
        ThrowIf.Argument.IsNull(compositePropertyDescriptionMap);
        _compositePropertyDescriptionMap = compositePropertyDescriptionMap;
        _resourceManagerProvider = resourceManagerProvider;
    }

    /// <inheritdoc/>
    public ObjectDescription GetOrAddObjectDescription(TItem item)
    {
        ThrowIf.Argument.IsNull(item);
        // Returning the cached description means GetProviders runs at most once per item, so
        // PropertyChanged handlers are not subscribed a second time.
        if (_descriptions.TryGetValue(item, out var description))
        {
            return description;
        }

        var providers = GetProviders(item);
        var mergedDescriptionItems = new List<IPropertyDescription>(providers.Count);
        // Maps each category name to the index of its first appearance; categories "A", "B", "A"
        // give A→0 and B→1, because TryAdd keeps the first index. Properties without a category
        // attribute all share the empty-string category.
        var categories = new Dictionary<string, int>();

        // Incremented once per emitted property, so three named properties get orders 0, 1 and 2
        // in the sequence GetProviders returned them.
        int order = 0;
        foreach (var (name, category, clarification, watermark, provider, hasDefaultValue, defaultValue) in providers)
        {
            // The discard-to-default menu entry is offered only when the property has a
            // default-value source property.
            var contextMenuItems = hasDefaultValue ?
                new IContextMenuItem[] { new ContextMenuItem(Strings.DiscardValue, PropertyItemCommands.ResetValue) } :
                Array.Empty<IContextMenuItem>();
            var descriptionBuilder = PropertyDescription.ValueProvider.New(name, provider);
            descriptionBuilder
                .WithCategoryName(category)
                .WithDescription(clarification)
                .WithWatermark(watermark)
                .WithRangeValidValues(provider.RangeValidValues)
                .WithDefaultValue(hasDefaultValue, defaultValue)
                .WithContextMenu(contextMenuItems)
                .WithBrowsableState(provider.IsBrowsable)
                .WithPropertyOrder(new PropertyOrder(order++, UsageContextEnum.EmbeddedPropertyGrid));

            categories.TryAdd(category, categories.Count);

            var propertyDescription = descriptionBuilder.Build();
            // The composite map may substitute its own description; when it returns null the one
            // just built is used unchanged.
            var descriptionItem = _compositePropertyDescriptionMap.TryMap(propertyDescription) ?? propertyDescription;
            mergedDescriptionItems.Add(descriptionItem);
        }

        description = new ObjectDescription(mergedDescriptionItems, categories);

        _descriptions.Add(item, description);

        return description;
    }

    /// <summary>
    /// Walks the item's public properties and produces one entry per property that carries a
    /// resource-based name attribute. Every lookup of a helper property is by name on the runtime
    /// type, and a missing or mistyped helper throws rather than being ignored.
    /// </summary>
    private ConstantList<ItemPropertyDescription> GetProviders(TItem item)
    {
        var itemType = item.GetType();
        var builder = ConstantList.CreateBuilder<ItemPropertyDescription>(0);
        var properties = itemType.GetProperties();
        for (int i = 0; i < properties.Length; i++)
        {
            var propertyInfo = properties[i];
            // Properties without a name attribute are skipped completely: no provider is created
            // and no handler is subscribed for them.
            if (TryGetPropertyName(propertyInfo, out var propertyName))
            {
                var isReadOnlyProperty = IsReadOnlyProperty(propertyInfo);
                // Throws if the property has both read-only attributes or if the named condition
                // property is not a suitable bool property.
                var readOnlyProperty = GetReadOnlyProperty(item, propertyInfo);
                var getMethod = propertyInfo.GetMethod;
                var setMethod = propertyInfo.SetMethod;
                // A getter is always needed to read the value; a setter is demanded only below,
                // for properties not statically marked read-only.
                ThrowIf.Variable.IsNull(getMethod);
                // When the type comes from another item property, it is read once here and not
                // refreshed on later changes.
                var propertyType = GetPropertyType(item, propertyInfo);
                var rangeValuesProperty = GetRangeValuesProperty(item, propertyInfo);
                var rangeValues = GetRangeValues(item, rangeValuesProperty);
                var watermark = GetWatermark(item, propertyInfo);
                var visibilityProperty = GetVisibilityProperty(item, propertyInfo);
                var isBrowsable = IsItemBrowsable(item, visibilityProperty);
                var defaultValueProperty = GetDefaultValueProperty(item, propertyInfo, propertyType);
                var hasDefaultValue = defaultValueProperty is not null;
                // The default value is captured once, at build time.
                var defaultValue = defaultValueProperty?.GetValue(item);

                var value = getMethod.Invoke(item, null);
                // The editor is read-only if the property is statically marked so, or if its
                // condition property is currently true.
                var isEditorReadOnly = isReadOnlyProperty || IsItemReadOnly(item, readOnlyProperty);
                var provider = new PropertyFilterConditionItemValueProvider(value, propertyType, rangeValues, isBrowsable, isEditorReadOnly);
                // Statically read-only properties get no write-back, so a read-only property
                // without a setter is accepted.
                if (!isReadOnlyProperty)
                {
                    ThrowIf.Variable.IsNull(setMethod);
                    // Writes every value change made through the provider back into the item via
                    // reflection.
                    provider.ValueChanged += (_, _) =>
                    {
                        setMethod.Invoke(item, new[] { provider.Value });
                    };
                }

                // One handler per named property, and each runs on every PropertyChanged of the
                // item. Read-only state and visibility are re-read on any change whatever its
                // name, range values only when the range property is named, and the value only
                // when this property itself is named.
                item.PropertyChanged += (_, e) =>
                {
                    if (readOnlyProperty is not null)
                    {
                        provider.IsValueEditorReadOnly = IsItemReadOnly(item, readOnlyProperty);
                    }

                    if (visibilityProperty is not null)
                    {
                        var visibility = visibilityProperty.GetValue(item);
                        ThrowIf.Variable.IsNull(visibility);
                        provider.IsBrowsable = (bool)visibility;
                    }

                    if (rangeValuesProperty is not null && e.PropertyName == rangeValuesProperty.Name)
                    {
                        provider.RangeValidValues = GetRangeValues(item, rangeValuesProperty);
                    }

                    if (e.PropertyName == propertyInfo.Name)
                    {
                        provider.Value = getMethod.Invoke(item, null);
                    }
                };

                var category = GetPropertyCategory(propertyInfo);

                // Clarification and category are read once, so clarifications taken from an item
                // property do not follow later changes.
                var clarification = GetClarification(propertyInfo, item);
                builder.Add(new ItemPropertyDescription(propertyName, category, clarification, watermark, provider, hasDefaultValue, defaultValue));
            }
        }

        return builder.MoveToConstant();
    }

    /// <summary>
    /// Marks a property as permanently read-only in the property page, independent of any item
    /// state.
    /// </summary>
    private static bool IsReadOnlyProperty(PropertyInfo propertyInfo)
    {
        return propertyInfo.GetCustomAttribute<ReadOnlyInPropertyPageAttribute>() is not null;
    }

    /// <exception cref="InvalidOperationException">If the indicated property does not exist or is not a public instance bool property with a public getter.</exception>
    [Localizable(false)]
    private static PropertyInfo? GetReadOnlyProperty(TItem item, PropertyInfo propertyInfo)
    {
        var readOnlyAttribute = propertyInfo.GetCustomAttribute<ReadOnlyInPropertyPageWhenAttribute>();
        if (readOnlyAttribute is null)
        {
            return null;
        }

        var itemType = item.GetType();
        // A property may carry either the static read-only marker or the conditional one, never
        // both.
        ThrowIf.Precondition.Failed(!IsReadOnlyProperty(propertyInfo), $"Property '{itemType.FullName}.{propertyInfo.Name}' cannot have both {nameof(ReadOnlyInPropertyPageAttribute)} and {nameof(ReadOnlyInPropertyPageWhenAttribute)}.");

        // Only public instance properties are considered, so static or non-public condition
        // properties fall through to the exception below.
        var readOnlyProperty = itemType.GetProperty(readOnlyAttribute.NameOfPropertyProvidingReadOnlyState, BindingFlags.Instance | BindingFlags.Public);
        if (readOnlyProperty is null
            || readOnlyProperty.PropertyType != typeof(bool)
            || readOnlyProperty.GetMethod is not { IsPublic: true }
            || readOnlyProperty.GetIndexParameters().Length > 0)
        {
            throw new InvalidOperationException($"Read-only condition '{readOnlyAttribute.NameOfPropertyProvidingReadOnlyState}' for '{itemType.FullName}.{propertyInfo.Name}' must be a public instance bool property with a public getter and no index parameters.");
        }

        return readOnlyProperty;
    }

    /// <summary>
    /// A property without a condition property is treated as editable here; static read-only status
    /// is combined separately by the caller.
    /// </summary>
    private static bool IsItemReadOnly(TItem item, PropertyInfo? readOnlyProperty)
    {
        if (readOnlyProperty is null)
        {
            return false;
        }

        var isReadOnly = readOnlyProperty.GetValue(item);
        ThrowIf.Variable.IsNull(isReadOnly);
        return (bool)isReadOnly;
    }

    /// <summary>
    /// Returns true only for properties with a name attribute; the label is resolved from
    /// resources, and a missing resource string throws instead of returning false.
    /// </summary>
    private bool TryGetPropertyName(PropertyInfo propertyInfo, [MaybeNullWhen(false)] out string propertyName)
    {
        var nameAttribute = propertyInfo.GetCustomAttribute<NameFromResourceInPropertyPageAttribute>();
        if (nameAttribute is not null)
        {
            propertyName = GetStringFromResource(nameAttribute.Name, nameAttribute.ResourceType);
            return true;
        }

        propertyName = null;
        return false;
    }

    private string GetPropertyCategory(PropertyInfo propertyInfo)
    {
        var categoryAttribute = propertyInfo.GetCustomAttribute<CategoryFromResourceInPropertyPageAttribute>();
        if (categoryAttribute is not null)
        {
            return GetStringFromResource(categoryAttribute.Category, categoryAttribute.ResourceType);
        }

        // No category attribute yields the empty string, which groups such properties together in
        // the category map.
        return string.Empty;
    }

    private static Type GetPropertyType(TItem item, PropertyInfo propertyInfo)
    {
        var itemType = item.GetType();
        var type = propertyInfo.PropertyType;
        var typeFromItemPropertyAttribute = propertyInfo.GetCustomAttribute<SpecifiedTypeFromItemPropertyInPropertyPageAttribute>();
        if (typeFromItemPropertyAttribute is not null)
        {
            // The type-providing property is looked up by name with a declared type of Type, and
            // its current value replaces the property's declared type.
            var typeProperty = itemType.GetProperty(typeFromItemPropertyAttribute.NameOfPropertyProvidingType, typeof(Type));
            ThrowIf.Variable.IsNull(typeProperty);
            var currentType = typeProperty.GetValue(item);
            ThrowIf.Variable.IsNull(currentType);
            type = (Type)currentType;
        }

        return type;
    }

    private static PropertyInfo? GetRangeValuesProperty(TItem item, PropertyInfo propertyInfo)
    {
        var rangeValuesAttribute = propertyInfo.GetCustomAttribute<RangeValuesFromItemPropertyInPropertyPageAttribute>();
        if (rangeValuesAttribute is null)
        {
            return null;
        }

        var itemType = item.GetType();
        // The named property must be declared as RangeValues; otherwise the lookup yields null and
        // the check throws.
        var rangeValuesProperty = itemType.GetProperty(rangeValuesAttribute.RangeValidValuesPropertyName, typeof(RangeValues));
        ThrowIf.Variable.IsNull(rangeValuesProperty);
        return rangeValuesProperty;
    }

    private static PropertyInfo? GetDefaultValueProperty(TItem item, PropertyInfo propertyInfo, Type propertyType)
    {
        var defaultValueAttribute = propertyInfo.GetCustomAttribute<DiscardToDefaultValueFromItemPropertyInPropertyPageAttribute>();
        if (defaultValueAttribute is null)
        {
            return null;
        }

        var itemType = item.GetType();
        // The default-value property must be declared with the resolved property type; if the type
        // attribute points to a property returning typeof(int), the default property must be
        // declared int.
        var defaultValueProperty = itemType.GetProperty(defaultValueAttribute.NameOfPropertyProvidingDefaultValue, propertyType);
        ThrowIf.Variable.IsNull(defaultValueProperty);
        return defaultValueProperty;
    }

    private static RangeValues GetRangeValues(TItem item, PropertyInfo? rangeValuesProperty)
    {
        if (rangeValuesProperty is null)
        {
            // Properties without range values get RangeValues.Empty rather than null.
            return RangeValues.Empty;
        }

        var values = rangeValuesProperty.GetValue(item);
        ThrowIf.Variable.IsNull(values);
        return (RangeValues)values;
    }

    private string? GetWatermark(TItem item, PropertyInfo propertyInfo)
    {
        var watermarkAttribute = propertyInfo.GetCustomAttribute<WatermarkInPropertyPageAttribute>();
        if (watermarkAttribute is null)
        {
            return null;
        }

        // Two watermark sources are handled: a string read from an item property at build time, or
        // a resource string. Any other attribute subtype throws.
        if (watermarkAttribute is WatermarkFromItemPropertyInPropertyPageAttribute ofItem)
        {
            var itemType = item.GetType();
            var watermarkProperty = itemType.GetProperty(ofItem.NameOfPropertyProvidingWatermark, typeof(string));
            ThrowIf.Variable.IsNull(watermarkProperty);
            var watermark = watermarkProperty.GetValue(item);
            ThrowIf.Variable.IsNull(watermark);
            return (string)watermark;
        }

        if (watermarkAttribute is WatermarkFromResourceInPropertyPageAttribute ofResource)
        {
            return GetStringFromResource(ofResource.ResourceName, ofResource.ResourceType);
        }

        throw new ArgumentOutOfRangeException(nameof(watermarkAttribute), watermarkAttribute, null);
    }

    /// <summary>
    /// Finds the bool property whose value decides whether the grid shows this property; none means
    /// the property is always shown.
    /// </summary>
    private static PropertyInfo? GetVisibilityProperty(TItem item, PropertyInfo propertyInfo)
    {
        var visibilityAttribute = propertyInfo.GetCustomAttribute<VisibilityFromItemPropertyInPropertyPageAttribute>();
        if (visibilityAttribute is null)
        {
            return null;
        }

        var itemType = item.GetType();
        var visibilityProperty = itemType.GetProperty(visibilityAttribute.NameOfPropertyProvidingVisibility, typeof(bool));
        ThrowIf.Variable.IsNull(visibilityProperty);
        return visibilityProperty;
    }

    private static bool IsItemBrowsable(TItem item, PropertyInfo? visibilityProperty)
    {
        if (visibilityProperty is null)
        {
            // No visibility property means the item is always browsable.
            return true;
        }

        var visibility = visibilityProperty.GetValue(item);
        ThrowIf.Variable.IsNull(visibility);
        return (bool)visibility;
    }

    private string GetStringFromResource(string resourceName, Type resourceType)
    {
        // Resources are resolved through a manager chosen per resource type; a name missing from
        // that resource set throws rather than yielding null.
        var resourceManager = _resourceManagerProvider.Provide(resourceType);
        var str = resourceManager.GetString(resourceName);
        ThrowIf.Variable.IsNull(str);
        return str;
    }

    private string GetClarification(PropertyInfo propertyInfo, TItem item)
    {
        var clarificationAttribute = propertyInfo.GetCustomAttribute<ClarificationInPropertyPageAttribute>();
        if (clarificationAttribute is null)
        {
            // Unlike the watermark, a missing clarification becomes the empty string, so the
            // description text is never null.
            return string.Empty;
        }

        // Resource-based clarifications are checked first, then item-property ones; any other
        // attribute subtype throws.
        if (clarificationAttribute is ClarificationFromResourceInPropertyPageAttribute ofResource)
        {
            return GetStringFromResource(ofResource.ResourceName, ofResource.ResourceType);
        }

        if (clarificationAttribute is ClarificationFromItemPropertyInPropertyPageAttribute ofItem)
        {
            var itemType = item.GetType();
            var clarificationProperty = itemType.GetProperty(ofItem.NameOfPropertyProvidingClarification, typeof(string));
            ThrowIf.Variable.IsNull(clarificationProperty);
            var propertyValue = clarificationProperty.GetValue(item);
            ThrowIf.Variable.IsNull(propertyValue);
            return (string)propertyValue;
        }

        throw new ArgumentOutOfRangeException(nameof(clarificationAttribute), clarificationAttribute, null);
    }

    /// <summary>
    /// Carries each property's data from GetProviders to GetOrAddObjectDescription, where the
    /// foreach deconstructs it positionally, so the field order must match that deconstruction.
    /// </summary>
    private record struct ItemPropertyDescription(string Name, string Category, string Clarification, string? Watermark, IConcurrentValueProvider ValueProvider, bool HasDefaultValue, object? DefaultValue);
}
