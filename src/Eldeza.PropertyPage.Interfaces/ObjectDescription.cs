/*
 * Immutable description of an object for the property page. It holds its property descriptions, a
 * map from category name to order, an optional label and an optional delegate that supplies its
 * display text.
 */
using Prisarix.Common.Guard;

namespace Eldeza.PropertyPage.Interfaces;

public sealed class ObjectDescription
{
    private readonly Func<string?>? _toString;

    /// <summary>
    /// Describes an object with no properties, only a label.
    /// </summary>
    public ObjectDescription(string? emptyLabel)
        : this(Array.Empty<IPropertyDescription>(), new Dictionary<string, int>(), emptyLabel, null)
    {
    }

    public ObjectDescription(
        IReadOnlyList<IPropertyDescription> propertyDescriptions,
        IReadOnlyDictionary<string, int> categoryOrder,
        string? emptyLabel = null,
        Func<string?>? toString = null)
    {
        Guard.ThrowIf.Argument.IsNull(propertyDescriptions, nameof(propertyDescriptions));
        Guard.ThrowIf.Argument.IsNull(categoryOrder, nameof(categoryOrder));

        PropertyDescriptions = propertyDescriptions;
        CategoryOrder = categoryOrder;
        EmptyLabel = emptyLabel;
        _toString = toString;
    }

    public ObjectDescription WithTransformedPropertyDescriptions(
        Func<IPropertyDescription, IPropertyDescription> propertyUpdater)
    {
        Guard.ThrowIf.Argument.IsNull(propertyUpdater, nameof(propertyUpdater));

        // ToArray runs the updater once per property at call time. The new instance shares the
        // category map, the label and the text delegate.
        return new ObjectDescription(
            PropertyDescriptions
                .Select(propertyUpdater)
                .ToArray(),
            CategoryOrder,
            EmptyLabel,
            _toString);
    }

    public string? EmptyLabel { get; }
    public IReadOnlyList<IPropertyDescription> PropertyDescriptions { get; }
    public IReadOnlyDictionary<string, int> CategoryOrder { get; }

    /// <summary>
    /// Returns an empty string when there is no delegate or when the delegate yields null.
    /// </summary>
    public override string ToString() => _toString?.Invoke() ?? string.Empty;
}
