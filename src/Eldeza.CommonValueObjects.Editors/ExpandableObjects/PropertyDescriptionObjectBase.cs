/*
 * Defines the wrapper objects that stand between a property description and its editable child
 * properties. The two single-object variants, one for classes and one for structs, cache the
 * description's value. They refresh that cache from GetValue whenever the description raises
 * ValueChanged. Edits go out through SetValue and never touch the cache directly. The cache
 * therefore changes only when that event fires.
 */
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Common.Guard;

namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects;

public abstract class PropertyDescriptionObjectBase
{
    /// <summary>
    /// Being abstract, this forces every wrapper to supply its own summary text, such as the
    /// coordinate strings above.
    /// </summary>
    public abstract override string ToString();
}

public abstract class SingleObjectBaseClass<TObject> : PropertyDescriptionObjectBase
    where TObject : class
{
    private readonly IPropertyDescription _propertyDescription;
    private TObject? _cachedObject;

    protected SingleObjectBaseClass(IPropertyDescription propertyDescription, TObject? value)
    {
        Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));

        _propertyDescription = propertyDescription;
        // This subscription is the only path that refreshes the cache, including after writes from
        // SetDescriptionObjectOrPartiallyDefault.
        _propertyDescription.ValueChanged += (_, _) => GetNew();
        _cachedObject = value;
    }

    private void GetNew()
    {
        object? value = _propertyDescription.GetValue();

        if (value == null)
        {
            _cachedObject = null;
            return;
        }

        // The cast throws InvalidCastException if the description holds a value of another type.
        _cachedObject = (TObject)value;
    }

    protected TObject? GetCachedObject()
    {
        return _cachedObject;
    }

    protected void SetDescriptionObjectOrPartiallyDefault(Func<TObject, TObject> createUpdatedCachedObject, Func<TObject> createPartiallyDefaultCachedObject)
    {
        Guard.ThrowIf.Argument.IsNull(createUpdatedCachedObject, nameof(createUpdatedCachedObject));
        Guard.ThrowIf.Argument.IsNull(createPartiallyDefaultCachedObject, nameof(createPartiallyDefaultCachedObject));

        TObject objectToSet;

        // With nothing cached, the caller's default builder supplies the untouched members.
        if (_cachedObject == null)
        {
            objectToSet = createPartiallyDefaultCachedObject();
        }
        else
        {
            objectToSet = createUpdatedCachedObject(_cachedObject);
        }

        _propertyDescription.SetValue(objectToSet);
    }

    /// <summary>
    /// Exists only in the class variant; the struct variant has no way to write null.
    /// </summary>
    protected void SetNullValue()
    {
        _propertyDescription.SetValue(null);
    }
}

public abstract class SingleObjectBaseStruct<TStruct> : PropertyDescriptionObjectBase
    where TStruct : struct
{
    private readonly IPropertyDescription _propertyDescription;
    private TStruct? _cachedObject;

    protected SingleObjectBaseStruct(IPropertyDescription propertyDescription, TStruct? value)
    {
        Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));

        _propertyDescription = propertyDescription;
        // Same refresh path as the class variant; a null value empties the Nullable cache.
        _propertyDescription.ValueChanged += (_, _) => GetNewValue();
        _cachedObject = value;
    }

    private void GetNewValue()
    {
        var value = _propertyDescription.GetValue();

        if (value == null)
        {
            _cachedObject = null;
            return;
        }

        // Unboxing needs the boxed value to be exactly TStruct, or InvalidCastException is thrown.
        _cachedObject = (TStruct)value;
    }

    protected TStruct? GetCachedObject()
    {
        return _cachedObject;
    }

    protected void SetDescriptionObjectOrPartiallyDefault(Func<TStruct, TStruct> createUpdatedCachedObject, Func<TStruct> createPartiallyDefaultCachedObject)
    {
        Guard.ThrowIf.Argument.IsNull(createUpdatedCachedObject, nameof(createUpdatedCachedObject));
        Guard.ThrowIf.Argument.IsNull(createPartiallyDefaultCachedObject, nameof(createPartiallyDefaultCachedObject));

        TStruct objectToSet;

        // An empty Nullable picks the partial default; otherwise the cached struct is passed by
        // value to the update lambda.
        if (!_cachedObject.HasValue)
        {
            objectToSet = createPartiallyDefaultCachedObject();
        }
        else
        {
            objectToSet = createUpdatedCachedObject(_cachedObject.Value);
        }

        _propertyDescription.SetValue(objectToSet);
    }
}
