using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Product id
/// </summary>
[StructLayout(LayoutKind.Explicit)]
public readonly struct ProductId : IEquatable<ProductId>
{
    /// <summary>
    /// Wraps the empty instance id, so IsEmpty is true for this value.
    /// </summary>
    public static readonly ProductId Empty = new ProductId(InstanceId.Empty);

    [FieldOffset(0)] private readonly InstanceId _value;

    /// <summary>
    /// Creates instance of ProductId.
    /// </summary>
    public ProductId(in InstanceId value)
    {
        _value = value;
    }

    public ProductId(RepositoryObjectId repositoryObjectId)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryObjectId, nameof(repositoryObjectId));
        _value = new InstanceId(repositoryObjectId);
    }

    /// <summary>
    /// Gets whether current instance is empty
    /// </summary>
    public bool IsEmpty() => _value.IsEmpty();

    /// <summary>
    /// Returns the untyped instance which is wrapped by current <see cref="ProductId"/> instance.
    /// </summary>
    public InstanceId AsUntyped() => _value;

    /// <summary>
    /// Model id.
    /// </summary>
    public ModelId ModelId => _value.DataObjectId.ModelId;

    /// <summary>
    /// Model object id.
    /// </summary>
    public ModelObjectId ModelObjectId => _value.DataObjectId.Id;

    /// <summary>
    /// Repository object id of product type (class)
    /// </summary>
    public RepositoryObjectId RepositoryObjectId => _value.DataObjectId;

    /// <summary>
    /// Compares object Id only: id == other.id
    /// </summary>
    public bool EqualsByModelObjectId(ProductId productId)
    {
        // Ignores the model id and the generated id, so ids from different models with the same
        // object id compare equal here.
        return _value.DataObjectId.Id.Equals(productId._value.DataObjectId.Id);
    }

    /// <summary>
    /// Equality and hashing are delegated to the wrapped instance id, so two product ids are equal
    /// exactly when their instance ids are.
    /// </summary>
    public bool Equals(ProductId other) => _value.Equals(other._value);

    public override bool Equals(object? obj) => obj is ProductId id && Equals(id);

    public override int GetHashCode() => _value.GetHashCode();

    [Localizable(false)]
    public override string ToString() => _value.ToString();

    public static bool operator ==(ProductId left, ProductId right) => left.Equals(right);

    public static bool operator !=(ProductId left, ProductId right) => !(left == right);

    public static bool TryCreate(InstanceId id, out ProductId productId)
    {
        // Only an id without a context can become a product id; an id with a context yields false
        // and a default product id.
        if (id.ContextId.IsEmpty())
        {
            productId = new ProductId(id);

            return true;
        }

        productId = default!;

        return false;
    }
}
