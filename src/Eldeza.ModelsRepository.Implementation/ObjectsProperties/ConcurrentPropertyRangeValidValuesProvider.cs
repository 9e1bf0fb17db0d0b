/*
 * Keeps per-field overrides of a property's range of valid values and falls back to the property
 * description's default range when a field has no override. Because the class is registered per
 * matching application lifetime scope, the dictionary is shared by every caller in that scope.
 * Setting an override stores it and then publishes a property-changed event to IFamily
 * subscribers.
 */
using System.Collections.Concurrent;
using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.ModelsRepository.Implementation.ObjectsProperties;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentPropertyRangeValidValuesProvider : IConcurrentPropertyRangeValidValuesProvider
{
    private readonly IConcurrentEventPublisher _eventPublisher;

    private readonly ConcurrentDictionary<InstanceFieldId, RangeValues> _ranges = new();

    public ConcurrentPropertyRangeValidValuesProvider(IConcurrentEventPublisher eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));

        _eventPublisher = eventPublisher;
    }

    public RangeValues GetRangeValidValues(IReadOnlyPropertyInstance propertyInstance)
    {
        Guard.ThrowIf.Argument.IsNull(propertyInstance, nameof(propertyInstance));

        // A stored override wins even when it holds no values, so the description's default is
        // never consulted for that field again.
        if (_ranges.TryGetValue(propertyInstance.FieldId, out var rangeValues))
        {
            return rangeValues;
        }

        var defaultValidValues = propertyInstance.PropertyDescription.RangeValidValues;
        // With no default values the shared Empty instance is returned, and no new object is
        // built.
        if (defaultValidValues.Count == 0)
        {
            return RangeValues.Empty;
        }

        return new RangeValues(defaultValidValues, false);
    }

    public void SetRangeValidValues(InstanceFieldId fieldId, RangeValues values)
    {
        Guard.ThrowIf.Argument.IsNull(values, nameof(values));

        // When the new range equals the stored one, nothing is written and no event is published,
        // which spares subscribers a redundant change notification.
        if (_ranges.TryGetValue(fieldId, out var oldValues) && oldValues.Equals(values))
        {
            return;
        }

        _ranges[fieldId] = values;
        // The value is stored before publishing, so a handler that reads the range back sees the
        // new one.
        _eventPublisher.Publish(typeof(IFamily), new InstancePropertyChangedEventArgs(fieldId));
    }
}
