/*
 * A tagged union that holds either a ProductInstanceId or a FamilyId in one struct, with a tag
 * saying which. Both payload fields share the same bytes, so only the one the tag names is
 * meaningful, and every accessor checks the tag first. The default value has the Default tag and
 * is the Invalid instance. Apply, GetResultFrom and IsContextEmpty throw on it, while AsUntyped,
 * Equals, GetHashCode and ToString fall back to empty or zero results.
 */
using System;
using System.Runtime.InteropServices;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.DataProvider;

[StructLayout(LayoutKind.Explicit)]
[StructShouldBeCheckedBeforeUse("IsValid")]
public readonly struct ProductInstanceOrFamilyId : IEquatable<ProductInstanceOrFamilyId>
{
    /// <summary>
    /// Every member reads this tag first; zero (Default) marks a struct that was never built
    /// through a constructor.
    /// </summary>
    [FieldOffset(0)] private readonly IdType _type;
    /// <summary>
    /// This field and _familyId overlap at offset 8, so writing one overwrites the other.
    /// </summary>
    [FieldOffset(8)] private readonly ProductInstanceId _productInstanceId;
    [FieldOffset(8)] private readonly FamilyId _familyId;

    /// <summary>
    /// Never assigned, so it is the default struct with the Default tag and IsValid false.
    /// </summary>
    public static readonly ProductInstanceOrFamilyId Invalid;

    /// <summary>
    /// Id validity check. If invalid, any operation, like 'TryGetProductInstanceId' or 'TryGetFamilyId' can lead to undefined behaviour.
    /// </summary>
    public bool IsValid => _type != IdType.Default;

    public static ProductInstanceOrFamilyId CreateAsProductInstanceId(InstanceId instanceId) =>
        new ProductInstanceOrFamilyId(new ProductInstanceId(instanceId));

    public static ProductInstanceOrFamilyId CreateAsFamilyId(InstanceId instanceId) =>
        new ProductInstanceOrFamilyId(new FamilyId(instanceId));

    /// <summary>
    /// The unused payload is cleared before the chosen one is written; because both share storage
    /// the last write is what remains, so this order keeps productInstanceId.
    /// </summary>
    public ProductInstanceOrFamilyId(ProductInstanceId productInstanceId)
    {
        _type = IdType.ProductInstanceId;
        _familyId = default;
        _productInstanceId = productInstanceId;
    }

    public ProductInstanceOrFamilyId(FamilyId familyId)
    {
        _type = IdType.FamilyId;
        _productInstanceId = default;
        _familyId = familyId;
    }

    /// <summary>
    /// Both delegates are null-checked before the tag is read, so a missing one throws even when it
    /// would not be called; the Default tag throws ArgumentOutOfRangeException.
    /// </summary>
    public void Apply(Action<ProductInstanceId> productInstanceIdAction, Action<FamilyId> familyIdAction)
    {
        Guard.ThrowIf.Argument.IsNull(familyIdAction, nameof(familyIdAction));
        Guard.ThrowIf.Argument.IsNull(productInstanceIdAction, nameof(productInstanceIdAction));

        switch (_type)
        {
            case IdType.ProductInstanceId:
                productInstanceIdAction(_productInstanceId);
                break;
            case IdType.FamilyId:
                familyIdAction(_familyId);
                break;
            case IdType.Default:
            default:
                throw new ArgumentOutOfRangeException(nameof(_type), _type, null);
        }
    }

    public TResult GetResultFrom<TResult>(Func<ProductInstanceId, TResult> productInstanceIdFunc,
        Func<FamilyId, TResult> familyIdFunc)
    {
        Guard.ThrowIf.Argument.IsNull(familyIdFunc, nameof(familyIdFunc));
        Guard.ThrowIf.Argument.IsNull(productInstanceIdFunc, nameof(productInstanceIdFunc));
        
        return _type switch
        {
            IdType.ProductInstanceId => productInstanceIdFunc(_productInstanceId),
            IdType.FamilyId => familyIdFunc(_familyId),
            _ => throw new ArgumentOutOfRangeException(nameof(_type), _type, null)
        };
    }

    /// <summary>
    /// On a tag mismatch, including the Default tag, the out value is default and false is returned
    /// instead of throwing.
    /// </summary>
    public bool TryGetProductInstanceId(out ProductInstanceId productInstanceId)
    {
        if (_type != IdType.ProductInstanceId)
        {
            productInstanceId = default;
            return false;
        }

        productInstanceId = _productInstanceId;
        return true;
    }

    public bool TryGetFamilyId(out FamilyId familyId)
    {
        if (_type != IdType.FamilyId)
        {
            familyId = default;
            return false;
        }

        familyId = _familyId;
        return true;
    }

    /// <summary>
    /// Throws InvalidOperationException for any other tag, including the Invalid instance.
    /// </summary>
    public ProductInstanceId GetProductInstanceId()
    {
        if (_type != IdType.ProductInstanceId)
        {
            throw new InvalidOperationException("Can not get ProductInstanceId");
        }

        return _productInstanceId;
    }

    public FamilyId GetFamilyId()
    {
        if (_type != IdType.FamilyId)
        {
            throw new InvalidOperationException("Can not get FamilyId");
        }

        return _familyId;
    }

    public InstanceId AsUntyped()
    {
        return _type switch
        {
            IdType.ProductInstanceId => _productInstanceId.AsUntyped(),
            IdType.FamilyId => _familyId.AsUntyped(),
            IdType.Default => InstanceId.Empty,
            _ => throw new ArgumentOutOfRangeException(nameof(_type), _type, null)
        };
    }

    public bool IsContextEmpty()
    {
        return _type switch
        {
            IdType.ProductInstanceId => _productInstanceId.IsContextEmpty,
            IdType.FamilyId => _familyId.IsContextEmpty,
            _ => throw new ArgumentOutOfRangeException(nameof(_type), _type, null)
        };
    }

    /// <summary>
    /// Values with different tags are never equal; two Default values are equal, so Invalid equals
    /// itself.
    /// </summary>
    public bool Equals(ProductInstanceOrFamilyId other)
    {
        if (other._type != _type) return false;

        return other._type switch
        {
            IdType.ProductInstanceId => _productInstanceId.Equals(other._productInstanceId),
            IdType.FamilyId => _familyId.Equals(other._familyId),
            IdType.Default => true,
            _ => false
        };
    }

    public override bool Equals(object? obj) => obj is ProductInstanceOrFamilyId id && Equals(id);

    /// <summary>
    /// The tag is combined with the payload; Default values hash to zero, consistent with them all
    /// being equal.
    /// </summary>
    public override int GetHashCode()
    {
        return _type switch
        {
            IdType.ProductInstanceId => HashCode.Combine(_type, _productInstanceId),
            IdType.FamilyId => HashCode.Combine(_type, _familyId),
            _ => 0
        };
    }

    public override string ToString()
    {
        return _type switch
        {
            IdType.ProductInstanceId => _productInstanceId.ToString(),
            IdType.FamilyId => _familyId.ToString(),
            _ => InstanceId.Empty.ToString()
        };
    }

    private enum IdType
    {
        Default = 0,
        ProductInstanceId = 1,
        FamilyId = 2
    }
}
