/*
 * Wraps an inner descriptions provider so that each property description of an item is passed
 * through the undoable factory's Create. Each item's transformed ObjectDescription is cached. The
 * first call for an item builds and stores its description, and later calls for an equal item
 * return that same stored instance without asking the inner provider again.
 */
using System.ComponentModel;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.IfcMapping.Visualization.EditHistory;
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Common.Guard;

namespace Eldeza.IfcMapping.Visualization.Implementation;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class CustomObjectUndoableDescriptionsProvider<TItem> : ICustomObjectUndoableDescriptionsProvider<TItem>
    where TItem : INotifyPropertyChanged
{
    private readonly ICustomObjectDescriptionsProvider<TItem> _objectDescriptionsProvider;
    private readonly IUndoablePropertyDescriptionFactory _undoablePropertyDescriptionFactory;
    /// <summary>
    /// Keyed by the default equality of TItem. Entries are never removed here, so each description
    /// lives as long as this provider instance.
    /// </summary>
    private readonly Dictionary<TItem, ObjectDescription> _cachedDescriptions = new();

    public CustomObjectUndoableDescriptionsProvider(
        ICustomObjectDescriptionsProvider<TItem> objectDescriptionsProvider,
        IUndoablePropertyDescriptionFactory undoablePropertyDescriptionFactory)
    {
        ThrowIf.Argument.IsNull(undoablePropertyDescriptionFactory);
        ThrowIf.Argument.IsNull(objectDescriptionsProvider);
        _objectDescriptionsProvider = objectDescriptionsProvider;
        _undoablePropertyDescriptionFactory = undoablePropertyDescriptionFactory;
    }

    public ObjectDescription GetOrAddObjectDescription(TItem item)
    {
        ThrowIf.Argument.IsNull(item);
        // On a cache hit the transformation is skipped entirely, so Create runs only once per
        // distinct item.
        if (_cachedDescriptions.TryGetValue(item, out var description))
        {
            return description;
        }

        // On a miss, the inner provider's description is copied with every property description
        // replaced by the factory's result.
        var newDescription =
            _objectDescriptionsProvider
                .GetOrAddObjectDescription(item)
                .WithTransformedPropertyDescriptions(_undoablePropertyDescriptionFactory.Create);
        _cachedDescriptions.Add(item, newDescription);
        return newDescription;
    }
}
