/*
 * Holds a nested ObjectDescription as a property value. Setting it replaces the stored description
 * and raises ValueChanged.
 */
using Prisarix.Common.Guard;

namespace Eldeza.PropertyPage.Interfaces;

public sealed class ExpandablePropertyDescription : PropertyDescriptionBase
{
    private ObjectDescription _innerObjectDescription;

    internal ExpandablePropertyDescription(
        string displayName,
        PropertyDescriptionInitParameters initParameters,
        ObjectDescription innerObjectDescription)
        : base(displayName, initParameters)
    {
        Guard.ThrowIf.Argument.IsNull(displayName, nameof(displayName));
        Guard.ThrowIf.Argument.IsNull(initParameters, nameof(initParameters));
        _innerObjectDescription = innerObjectDescription;
    }

    public override Type GetPropertyType() => typeof(ObjectDescription);

    public override object GetValue() => _innerObjectDescription;

    public override void SetValue(object? value)
    {
        // A value that is not an ObjectDescription throws InvalidCastException, while null is
        // stored as is. The event fires even when the same instance is set again.
        _innerObjectDescription = (ObjectDescription)value;
        OnValueChanged(this, EventArgs.Empty);
    }
}
