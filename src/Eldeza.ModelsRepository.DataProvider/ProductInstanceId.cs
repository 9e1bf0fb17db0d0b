using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Product instance id
/// </summary>
[StructLayout(LayoutKind.Explicit)]
public readonly struct ProductInstanceId : IEquatable<ProductInstanceId>
{
    /// <summary>
    /// Wraps the empty instance id, so IsValid is false for this value.
    /// </summary>
    public static readonly ProductInstanceId Empty = new ProductInstanceId(InstanceId.Empty);

    [FieldOffset(0)] private readonly InstanceId _value;

    /// <summary>
    /// Creates instance of ProductInstanceId.
    /// </summary>
    public ProductInstanceId(in InstanceId value)
    {
        _value = value;
    }

    /// <summary>
    /// Builds an id without a context, so IsContextEmpty is true for the result.
    /// </summary>
    public ProductInstanceId(RepositoryObjectId dataObjectId)
    {
        Guard.ThrowIf.Argument.IsNull(dataObjectId, nameof(dataObjectId));
        _value = new InstanceId(dataObjectId);
    }

    /// <summary>
    /// Builds an id bound to the given context, so IsContextEmpty depends on whether that context
    /// is empty.
    /// </summary>
    public ProductInstanceId(RepositoryObjectId dataObjectId, InstanceContextId contextId)
    {
        Guard.ThrowIf.Argument.IsNull(dataObjectId, nameof(dataObjectId));
        Guard.ThrowIf.Argument.IsNull(contextId, nameof(contextId));
        _value = new InstanceId(dataObjectId, contextId);
    }

    /// <summary>
    /// Product instance id validity checker.
    /// </summary>
    public bool IsValid => !_value.IsEmpty();

    /// <summary>
    /// Returns the untyped instance which is wrapped by current <see cref="ProductInstanceId"/> instance.
    /// </summary>
    public InstanceId AsUntyped() => _value;

    /// <summary>
    /// The object id of parent component (e.g. for product instance id, the product id).
    /// </summary>
    public RepositoryObjectId TopObjectId => _value.TopObjectId;

    /// <summary>
    /// Generations info is stored in this prop.
    /// </summary>
    public RepositoryObjectId DataObjectId => _value.DataObjectId;

    /// <summary>
    /// Omit nested module instance ids and takes parent product id.
    /// </summary>
    public ProductInstanceId GetTopInstanceId()
    {
        // if the current instance id is product instance id (not module one), this will return 'this'
        return new ProductInstanceId(_value.GetTopInstanceId());
    }

    /// <summary>
    /// Omit nested module instance ids and takes the first one.
    /// </summary>
    public ProductInstanceId GetBottomInstanceId()
    {
        // if the current instance id is product instance id (not module one), this will return 'this'
        return new ProductInstanceId(_value.GetBottomInstanceId());
    }

    /// <summary>
    /// An empty context marks a plain product instance; a non-empty one marks an instance nested
    /// into another through AppendToTop.
    /// </summary>
    public bool IsContextEmpty => _value.ContextId.IsEmpty();

    /// <summary>
    /// Index of product instance. This index is unique within the <see cref="ContextId"/>.
    /// </summary>
    public uint? GeneratedId => _value.DataObjectId.GeneratedId;

    /// <summary>
    /// ContextId is <see cref="InstanceContextId"/> typed id string value.
    /// If <see cref="ContextId"/> is empty, this is a product instance, otherwise this is one of products instance included into baseline.
    /// </summary>
    public InstanceContextId ContextId => _value.ContextId;

    /// <summary>
    /// Builds a nested <see cref="ProductInstanceId"/> type instance by wrapping the current instance to the new one with set context id.
    /// E.g.: the <see cref="ProductInstanceId"/> of module placed into the baseline product.
    /// </summary>
    public ProductInstanceId AppendToTop(InstanceContextId contextId)
    {
        Guard.ThrowIf.Argument.IsNull(contextId, nameof(contextId));
        // Each call wraps the current id in one more context level, so the same context id
        // appended twice gives two nested levels.
        return new ProductInstanceId(_value.AppendToTop(contextId));
    }

    /// <summary>
    /// Creates <see cref="InstanceContextId"/> typed object & instance associated with current <see cref="ProductInstanceId"/>.
    /// </summary>
    public InstanceContextId ToContextId() => _value.ToContextId();

    /// <summary>
    /// Compares the whole wrapped id, including the context and the generated id; use the comparer
    /// without the generated part to ignore it.
    /// </summary>
    public bool Equals(ProductInstanceId other) => _value.Equals(other._value);

    public override bool Equals(object? obj) => obj is ProductInstanceId id && Equals(id);

    public override int GetHashCode() => _value.GetHashCode();

    public static bool operator ==(ProductInstanceId left, ProductInstanceId right) => left.Equals(right);

    public static bool operator !=(ProductInstanceId left, ProductInstanceId right) => !(left == right);

    [Localizable(false)]
    public override string ToString() => _value.ToString();

    #region Absolutely useless methods - left they for supporting compatibility

    /// <summary>
    /// Returns whether there are no included to baseline siblings instances.
    /// </summary>
    public bool HasNoBaselinePlacements() => _value.ContextId.IsEmpty();

    #endregion
}
