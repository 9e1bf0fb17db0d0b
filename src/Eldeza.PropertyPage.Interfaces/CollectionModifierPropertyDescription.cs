/*
 * Presents a collection property to the property page as a list of wrapper elements and writes
 * edits back as original elements. Reads come from the clone delegate and new entries from the add
 * delegate. The convert delegate turns each wrapper into an ObjectDescription. A write unwraps
 * every wrapper with GetValue and hands the resulting list to the wrapped description.
 * Value-change notifications are relayed from the wrapped description instead of being raised
 * here.
 */
using Prisarix.Common.Guard;

namespace Eldeza.PropertyPage.Interfaces;

public sealed class CollectionModifierPropertyDescription<TOriginalCollectionElement, TCollectionElementWrapper> : PropertyDescriptionBase, ICollectionModifier
    where TCollectionElementWrapper : ICollectionElementValueProvider<TOriginalCollectionElement>
{
    private readonly IPropertyDescription _originalPropertyDescription;
    private readonly Func<IReadOnlyList<TCollectionElementWrapper>> _cloneFunc;
    private readonly Func<TCollectionElementWrapper> _addObjectFunc;
    private readonly Func<TCollectionElementWrapper, ObjectDescription> _convertFunc;

    internal CollectionModifierPropertyDescription(
        PropertyDescriptionInitParameters initParameters,
        IPropertyDescription originalPropertyDescription,
        Func<IReadOnlyList<TCollectionElementWrapper>> cloneFunc,
        Func<TCollectionElementWrapper> addObjectFunc,
        Func<TCollectionElementWrapper, ObjectDescription> convertFunc,
        Type collectionSubType)
        : base(originalPropertyDescription.DisplayName, initParameters)
    {
        Guard.ThrowIf.Argument.IsNull(originalPropertyDescription, nameof(originalPropertyDescription));
        Guard.ThrowIf.Argument.IsNull(cloneFunc, nameof(cloneFunc));
        Guard.ThrowIf.Argument.IsNull(initParameters, nameof(initParameters));
        Guard.ThrowIf.Argument.IsNull(addObjectFunc, nameof(addObjectFunc));
        Guard.ThrowIf.Argument.IsNull(convertFunc, nameof(convertFunc));
        Guard.ThrowIf.Argument.IsNull(collectionSubType, nameof(collectionSubType));

        _originalPropertyDescription = originalPropertyDescription;
        // Relays the wrapped description's ValueChanged through this instance's event with the
        // original sender, so SetValue needs no notification of its own.
        _originalPropertyDescription.ValueChanged += OnValueChanged;
        _addObjectFunc = addObjectFunc;
        _convertFunc = convertFunc;
        _cloneFunc = cloneFunc;
        CollectionSubType = collectionSubType;
    }

    public Type CollectionSubType { get; }

    public override Type GetPropertyType() => typeof(ObjectDescription[]);

    /// <summary>
    /// Each read invokes the clone delegate; nothing is cached here.
    /// </summary>
    public override object GetValue() => _cloneFunc();

    public override void SetValue(object? value)
    {
        // A null value is ignored and the wrapped description is left unchanged.
        if (value is null)
        {
            return;
        }

        // The value must enumerate as objects that are all TCollectionElementWrapper, or the cast
        // throws during ToList.
        var newValues = ((IEnumerable<object>)value).Cast<TCollectionElementWrapper>().Select(w => w.GetValue()).ToList();
        _originalPropertyDescription.SetValue(newValues);
    }

    public object CreateNewObject() => _addObjectFunc();

    public ObjectDescription Convert(object @object)
    {
        Guard.ThrowIf.Argument.IsNull(@object, nameof(@object));

        // Throws InvalidCastException when the object is not a TCollectionElementWrapper.
        return _convertFunc((TCollectionElementWrapper)@object);
    }
}
