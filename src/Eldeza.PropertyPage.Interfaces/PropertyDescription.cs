/*
 * Entry points for building property descriptions. Each New checks its arguments and returns a
 * PropertyDescriptionBuilder holding a factory lambda. New constructs nothing itself: the concrete
 * description is made when the builder invokes that lambda with its init parameters.
 */
using Prisarix.Common.Guard;

namespace Eldeza.PropertyPage.Interfaces;

/// <summary>
/// Starts the builders of property descriptions.
/// </summary>
public static class PropertyDescription
{
    /// <summary>
    /// Descriptions of a value that an <see cref="IConcurrentValueProvider"/> holds.
    /// </summary>
    public static class ValueProvider
    {
        public static PropertyDescriptionBuilder<ValueProviderPropertyDescription> New(string displayName, IConcurrentValueProvider valueProvider)
        {
            // Both checks run in New, so a null name or provider fails before any builder exists.
            Guard.ThrowIf.Argument.IsNull(displayName, nameof(displayName));
            Guard.ThrowIf.Argument.IsNull(valueProvider, nameof(valueProvider));

            // The lambda captures displayName and valueProvider, so each invocation makes a new
            // description over the same provider.
            return new PropertyDescriptionBuilder<ValueProviderPropertyDescription>(
                initParameters => new ValueProviderPropertyDescription(displayName, initParameters, valueProvider));
        }
    }
    /// <summary>
    /// Descriptions that show an object description as an expandable node.
    /// </summary>
    public static class Expandable
    {
        public static PropertyDescriptionBuilder<ExpandablePropertyDescription> New(string displayName, ObjectDescription objectDescription)
        {
            Guard.ThrowIf.Argument.IsNull(displayName, nameof(displayName));
            Guard.ThrowIf.Argument.IsNull(objectDescription, nameof(objectDescription));

            // This follows the shape of ValueProvider.New: the name and object description are
            // captured and combined with the init parameters.
            return new PropertyDescriptionBuilder<ExpandablePropertyDescription>(
                initParameters => new ExpandablePropertyDescription(displayName, initParameters, objectDescription));
        }
    }
    /// <summary>
    /// Descriptions that edit a collection as a list of element wrappers.
    /// </summary>
    public static class CollectionController
    {
        /// <summary>
        /// The constraint lets each wrapper hand back the element it wraps through GetValue, typed
        /// as TOriginalCollectionElement.
        /// </summary>
        public static PropertyDescriptionBuilder<CollectionModifierPropertyDescription<TOriginalCollectionElement, TCollectionElementWrapper>> New<TOriginalCollectionElement, TCollectionElementWrapper>(
            IPropertyDescription originalPropertyDescription,
            Func<IReadOnlyList<TCollectionElementWrapper>> cloneFunc,
            Func<TCollectionElementWrapper> addObjectFunc,
            Func<TCollectionElementWrapper, ObjectDescription> convertFunc,
            Type collectionSubType)
            where TCollectionElementWrapper : ICollectionElementValueProvider<TOriginalCollectionElement>
        {
            // Only the original description is checked; the three delegates and collectionSubType
            // reach the description as given.
            Guard.ThrowIf.Argument.IsNull(originalPropertyDescription, nameof(originalPropertyDescription));

            // Unlike the other two entry points, no display name is taken. The description is
            // built from the original property description, the cloning, adding and converting
            // delegates, and the element type.
            return new PropertyDescriptionBuilder<CollectionModifierPropertyDescription<TOriginalCollectionElement, TCollectionElementWrapper>>(
                initParameters => new CollectionModifierPropertyDescription<TOriginalCollectionElement, TCollectionElementWrapper>(
                    initParameters, originalPropertyDescription, cloneFunc, addObjectFunc, convertFunc, collectionSubType));
        }
    }
}
