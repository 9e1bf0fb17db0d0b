/*
 * Typed wrapper that marks an InstanceId as identifying a view. It adds no data of its own, and
 * equality, hashing and text all delegate to the wrapped InstanceId. AsUntyped returns that
 * InstanceId, and the data object, model and context are all read through it.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// With its single field at offset 0, the struct is laid out exactly as the InstanceId it wraps.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
public readonly struct ViewId : IEquatable<ViewId>
{
    public static readonly ViewId Empty = new ViewId(InstanceId.Empty);

    [FieldOffset(0)]
    private readonly InstanceId _value;

    public ViewId(in InstanceId value)
    {
        _value = value;
    }

    public ViewId(RepositoryObjectId repositoryObjectId)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryObjectId);
        _value = new InstanceId(repositoryObjectId);
    }

    public InstanceId AsUntyped()
    {
        return _value;
    }

    public InstanceContextId ToContextId()
    {
        return _value.ToContextId();
    }

    public RepositoryObjectId DataObjectId => _value.DataObjectId;

    /// <summary>
    /// ModelId is reached through the data object id, so a view reports the model of its data
    /// object.
    /// </summary>
    public ModelId ModelId => _value.DataObjectId.ModelId;

    public bool IsEmpty => _value.IsEmpty();

    public bool IsContextEmpty => _value.ContextId.IsEmpty();

    public bool Equals(ViewId other)
    {
        return _value.Equals(other._value);
    }

    public override bool Equals(object? obj)
    {
        if (obj is ViewId typedObj)
        {
            return Equals(typedObj);
        }

        return false;
    }

    public override int GetHashCode()
    {
        return _value.GetHashCode();
    }

    public static bool operator ==(ViewId left, ViewId right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(ViewId left, ViewId right)
    {
        return !(left == right);
    }

    [Localizable(false)]
    public override string ToString()
    {
        return _value.ToString();
    }
}
