/*
 * Wraps a writable family object in a value type that forwards id, description, facade and
 * property lookups to it. It also stores a property order on the family and converts to
 * ReadOnlyProductFamily. Equality and hash code are those of the wrapped object, so two wrappers
 * compare equal exactly when their families do. A default ProductFamily holds no family, so only
 * values built through the constructor can be used.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.ModelsRepository.Families;

public readonly struct ProductFamily : IEquatable<ProductFamily>
{
    private readonly IFamily _value;

    public ProductFamily(IFamily family)
    {
        Guard.ThrowIf.Argument.IsNull(family, nameof(family));
        _value = family;
    }

    public FamilyId Id => _value.Id;

    public IFamilyDescription FamilyDescription => _value.FamilyDescription;

    public IFamily AsRepositoryObject()
    {
        return _value;
    }

    public ReadOnlyProductFamily AsReadOnly()
    {
        return new ReadOnlyProductFamily(_value.AsReadOnly());
    }

    public TFacade As<TFacade>()
        where TFacade : class
    {
        return _value.As<TFacade>();
    }

    public IPropertyInstance GetProperty(DataValueFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

        return _value.GetProperty(fieldId);
    }

    public IPropertyInstance<T> GetProperty<T>(DataValueFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

        return _value.GetProperty<T>(fieldId);
    }

    public IEnumerable<IPropertyInstance> GetProperties()
    {
        return _value.GetProperties();
    }

    public void SetPropertiesOrder(ConstantDictionary<DataValueFieldId, int> propertiesOrder)
    {
        // An uninitialized dictionary is rejected before anything is written. The family then
        // receives the dictionary's read-only form.
        Guard.ThrowIf.Argument.IsStructNotInitialized(propertiesOrder.IsValid, nameof(propertiesOrder));

        _value.PropertiesOrder = propertiesOrder.AsReadOnly();
    }

    /// <summary>
    /// Builds the same ReadOnlyProductFamily as AsReadOnly, from the family's read-only form.
    /// </summary>
    public static implicit operator ReadOnlyProductFamily(ProductFamily predefinedFamily)
    {
        return predefinedFamily.AsReadOnly();
    }

    #region Equality

    public bool Equals(ProductFamily other)
    {
        // Delegates to the wrapped family's own Equals, so equality follows that object's rules.
        return _value.Equals(other._value);
    }

    public override bool Equals(object? obj)
    {
        return obj is ProductFamily other && Equals(other);
    }

    public override int GetHashCode()
    {
        return _value.GetHashCode();
    }


    public static bool operator ==(ProductFamily left, ProductFamily right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(ProductFamily left, ProductFamily right)
    {
        return !(left == right);
    }

    #endregion
}
