using System;
using Prisarix.Common.Guard;

namespace Eldeza.Container.Implementation;

/// <summary>
/// Wrapper class for items implementing <see cref="IDisposable"/>
/// </summary>
internal readonly struct DisposableItem : IEquatable<DisposableItem>
{
    private readonly IDisposable _item;
    /// <summary>
    /// Initializes a new instance of <see cref="DisposableItem"/>.
    /// </summary>
    /// <param name="item">Item to wrap for disposal management</param>
    public DisposableItem(IDisposable item)
    {
        ThrowIf.Argument.IsNull(item);
        _item = item;
    }

    /// <inheritdoc />
    public void Dispose()
    {
        _item.Dispose();
    }
    /// <inheritdoc />
    public bool Equals(DisposableItem other)
    {
        // Equality is by reference, so two distinct objects that their own Equals calls equal stay
        // separate entries and each is disposed.
        return ReferenceEquals(_item, other._item);
    }
    /// <inheritdoc />
    public override bool Equals(object obj)
    {
        if (obj is DisposableItem item)
        {
            return Equals(item);
        }
        return false;
    }
    /// <inheritdoc />
    public override int GetHashCode()
    {
        // The same object always gives the same hash, which keeps this consistent with reference
        // equality.
        return _item.GetHashCode();
    }
}
