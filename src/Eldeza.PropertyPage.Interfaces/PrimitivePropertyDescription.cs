/*
 * Exposes one public instance property of an object through reflection. It reads and writes that
 * property on the given target and raises ValueChanged after each write.
 */
using System.Reflection;

using Prisarix.Common.Guard;

namespace Eldeza.PropertyPage.Interfaces;

public sealed class PrimitivePropertyDescription : PropertyDescriptionBase
{
    private readonly object? _object;
    private readonly PropertyInfo _propertyInfo;

    internal PrimitivePropertyDescription(
        PropertyDescriptionInitParameters initParameters,
        object? @object,
        Type objectType,
        string propertyName,
        string? displayName = null)
        : base(displayName ?? propertyName, initParameters)
    {
        Guard.ThrowIf.Argument.IsNull(initParameters, nameof(initParameters));
        Guard.ThrowIf.Argument.IsNull(objectType, nameof(objectType));
        Guard.ThrowIf.Argument.IsNull(propertyName, nameof(propertyName));

        _object = @object;
        // An unknown or non-public property name fails here with NullReferenceException, not later
        // on access.
        _propertyInfo = objectType.GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public)
                        ?? throw new NullReferenceException(nameof(_propertyInfo));
    }

    /// <summary>
    /// The runtime type of the current value wins: a property declared as object that holds 5
    /// reports Int32. A null value falls back to the declared type.
    /// </summary>
    public override Type GetPropertyType() => GetValue()?.GetType() ?? _propertyInfo.PropertyType;

    public override object? GetValue()
    {
        if (_object is null)
        {
            return null;
        }

        return _propertyInfo.GetValue(_object);
    }

    public override void SetValue(object? value)
    {
        // Writing needs a target object; without one the guard throws before any change or event.
        Guard.ThrowIf.Field.IsNull(_object, nameof(_object));

        _propertyInfo.SetValue(_object, value);
        OnValueChanged(this, EventArgs.Empty);
    }
}
