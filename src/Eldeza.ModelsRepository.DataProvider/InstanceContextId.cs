using System;
using System.ComponentModel;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Identifies the context of an instance: the path of the parent instances from the top one down
/// to the nearest one. One id is kept per path (its bottom node caches it), so
/// <see cref="FromPath"/> gives the same object for equal paths.
/// </summary>
public sealed class InstanceContextId : IEquatable<InstanceContextId>
{
    /// <summary>
    /// The context of a top instance: an empty path.
    /// </summary>
    public static readonly InstanceContextId EmptyContextId = new(ContextPath.EmptyContextPath);

    internal InstanceContextId(in ContextPath path)
    {
        RootPathId = path;
    }

    /// <value>The path of the parent instances, top first.</value>
    public ContextPath RootPathId { get; }

    /// <value>The number of parent instances.</value>
    public int Length => RootPathId.Length;

    /// <summary>
    /// Returns the context id of the given path.
    /// </summary>
    public static InstanceContextId FromPath(in ContextPath path)
    {
        return path.IsEmpty ? EmptyContextId : path.GetOrAddContextId();
    }

    /// <summary>
    /// Returns true when the context has no parent instance.
    /// </summary>
    public bool IsEmpty() => RootPathId.IsEmpty;

    /// <summary>
    /// Returns the top parent instance's object id.
    /// </summary>
    public RepositoryObjectId GetTopContextId() => RootPathId.First();

    /// <summary>
    /// Returns the nearest (bottom) parent instance's object id.
    /// </summary>
    public RepositoryObjectId GetTailContextId() => RootPathId.Last();

    /// <summary>
    /// Returns the context with the given context's path put above this one's.
    /// </summary>
    public InstanceContextId AppendToTop(InstanceContextId contextId)
    {
        ThrowIf.Argument.IsNull(contextId);

        return FromPath(RootPathId.AppendToTop(contextId.RootPathId));
    }

    /// <summary>
    /// Returns the context without its <paramref name="depth"/> bottom parents.
    /// </summary>
    public InstanceContextId TrimTail(int depth)
    {
        return FromPath(RootPathId.Take(Length - depth));
    }

    /// <summary>
    /// Returns true when both paths have the same length and each object id of this one is a base
    /// for the other's at the same place.
    /// </summary>
    public bool IsBaseFor(InstanceContextId other)
    {
        ThrowIf.Argument.IsNull(other);

        if (Length != other.Length)
        {
            return false;
        }

        for (int i = 0; i < Length; i++)
        {
            if (!RootPathId.At(i).IsBaseFor(other.RootPathId.At(i)))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Returns true when the context path starts with <paramref name="path"/>, that is, when the
    /// instance at the path's bottom holds this context's instances.
    /// </summary>
    public bool IsInnerOf(in ContextPath path)
    {
        return Length >= path.Length && RootPathId.Take(path.Length).Equals(path);
    }

    /// <inheritdoc />
    public bool Equals(InstanceContextId? other)
    {
        return other is not null && (ReferenceEquals(this, other) || RootPathId.Equals(other.RootPathId));
    }

    /// <inheritdoc />
    public override bool Equals(object? obj) => obj is InstanceContextId other && Equals(other);

    /// <inheritdoc />
    public override int GetHashCode() => RootPathId.GetHashCode();

    /// <inheritdoc />
    [Localizable(false)]
    public override string ToString() => RootPathId.ToString();
}
