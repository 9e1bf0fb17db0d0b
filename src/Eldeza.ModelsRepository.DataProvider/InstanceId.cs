using System;
using System.ComponentModel;
using System.Linq;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Represents the identifier of an instance.
/// </summary>    
public readonly struct InstanceId : IEquatable<InstanceId>
{
    /// <summary>
    /// Represents an empty instance identifier.
    /// </summary>
    public static readonly InstanceId Empty = new InstanceId(RepositoryObjectId.Empty);

    /// <summary>
    /// Null in default(InstanceId); read it through DataObjectId, which substitutes
    /// RepositoryObjectId.Empty, so default(InstanceId) equals InstanceId.Empty.
    /// </summary>
    private readonly RepositoryObjectId _dataObjectId;

    /// <summary>
    /// Null in default(InstanceId); ContextId substitutes the empty context, so callers never see
    /// null.
    /// </summary>
    private readonly InstanceContextId _contextId;

    /// <exception cref = "ArgumentNullException">Thrown when <paramref name = "dataObjectId" /> is null.</exception>
    public InstanceId(RepositoryObjectId dataObjectId)
    {
        Guard.ThrowIf.Argument.IsNull(dataObjectId);

        _dataObjectId = dataObjectId;
        _contextId = InstanceContextId.EmptyContextId;
    }

    /// <exception cref = "ArgumentNullException">Thrown when <paramref name = "dataObjectId" /> or <paramref name = "contextId" /> is null.</exception>
    public InstanceId(RepositoryObjectId dataObjectId, InstanceContextId contextId)
    {
        // The context is checked first, so when both arguments are null the exception names
        // contextId.
        Guard.ThrowIf.Argument.IsNull(contextId);
        Guard.ThrowIf.Argument.IsNull(dataObjectId);

        _dataObjectId = dataObjectId;
        _contextId = contextId;
    }            

    /// <value>Returns data object identifier.</value>
    public RepositoryObjectId DataObjectId => _dataObjectId ?? RepositoryObjectId.Empty;

    /// <value>Returns instance context identifier.</value>
    public InstanceContextId ContextId => _contextId ?? InstanceContextId.EmptyContextId;

    /// <summary>
    /// Returns true for the empty instance identifier.
    /// </summary>
    public bool IsEmpty() => Equals(Empty);

    /// <value>Returns top element encompassing this instance identifier.</value>
    public RepositoryObjectId TopObjectId => ContextId.IsEmpty() ? DataObjectId : ContextId.GetTopContextId();

    /// <summary>
    /// Returns instance identifier.
    /// </summary>
    public InstanceId GetTopInstanceId()
    {
        // With an empty context this identifier is already the top one and is returned unchanged.
        if (!ContextId.IsEmpty())
        {
            // The top instance carries no context of its own.
            return new InstanceId(ContextId.GetTopContextId());
        }

        return this;
    }

    /// <summary>
    /// Returns bottom instance identifier.
    /// </summary>
    /// <exception cref = "InvalidOperationException">Thrown when bottom instance doesn't have context.</exception>
    public InstanceId GetBottomInstanceId()
    {
        if (ContextId.IsEmpty())
        {
            throw new InvalidOperationException("Can't get bottom instance with empty context");
        }

        // The path runs from top (first) to bottom (last); the current data object is not part of
        // the result.
        var path = ContextId.RootPathId;
            
        var bottomId = path.Last();
            
        Guard.ThrowIf.Variable.IsNull(bottomId);
            
        var pathWithoutLast = path.Take(path.Length - 1);
            
        // Example: path [A, B, C] gives InstanceId(C, context [A, B]).
        return new InstanceId(bottomId, InstanceContextId.FromPath(pathWithoutLast));
    }

    /// <summary>
    /// Returns the object id stored at the specified depth within the root context path. If depth is equal to zero, this
    /// method returns the id of the current object. The greater is depth value, the closer the result element is to the
    /// root object in hierarchy.
    /// </summary>
    public RepositoryObjectId GetRootPathElement(int depth)
    {
        // Depth counts back from the end of the path. Example: path [A, B, C] gives C for depth 1
        // and A for depth 3.
        return depth == 0 ? DataObjectId : ContextId.RootPathId.At(ContextId.RootPathId.Length - depth);
    }

    /// <summary>
    /// Creates new <see cref = "InstanceId" /> instance by appending passed context identifier to the top of current context path.
    /// </summary>
    /// <exception cref = "ArgumentNullException">Thrown when <paramref name = "contextId" /> is null.</exception>      
    public InstanceId AppendToTop(InstanceContextId contextId)
    {
        Guard.ThrowIf.Argument.IsNull(contextId);
        return new InstanceId(DataObjectId, ContextId.AppendToTop(contextId));
    }

    /// <summary>
    /// Changes top identifier to the given one. If context path of current instance is empty, this method returns an
    /// instance identifier of object with given id.
    /// </summary>
    /// <exception cref = "ArgumentNullException">Thrown when <paramref name = "newTopId" /> is null.</exception>      
    public InstanceId ChangeTopId(RepositoryObjectId newTopId)
    {
        Guard.ThrowIf.Argument.IsNull(newTopId);

        if (ContextId.IsEmpty())
        {
            return new InstanceId(newTopId);
        }

        ContextPath rootPathId = ContextId.RootPathId;
        // Drops the current top and puts the new one in its place. Example: path [A, B, C] with X
        // gives [X, B, C].
        ContextPath tail = rootPathId.Skip(1);
        ContextPath newPath = tail.AppendToTop(newTopId);

        return new InstanceId(DataObjectId, InstanceContextId.FromPath(newPath));
    }            

    /// <summary>
    /// Returns true if <see cref = "InstanceId" /> is a base object for the <paramref name = "instanceId" />.
    /// </summary>
    public bool IsBaseFor(in InstanceId instanceId)
    {
        return DataObjectId.IsBaseFor(instanceId.DataObjectId) && ContextId.IsBaseFor(instanceId.ContextId);
    }            

    /// <summary>
    /// Returns true if <paramref name = "instanceId" /> is inner inst.
    /// </summary>
    /// <param name = "instanceId" >A instance Id that'll be checked if it's a inner inst.</param>
    /// <returns>True if <paramref name = "instanceId" /> is inner inst, false otherwise.</returns>
    public bool IsInnerOf(in InstanceId instanceId)
    {
        // An inner instance needs a strictly longer context path, so equal or shorter paths return
        // false without further comparison.
        if (ContextId.RootPathId.Length <= instanceId.ContextId.RootPathId.Length)
        {
            return false;
        }

        // Compared against the other's full path, including its data object as the last element.
        return ContextId.IsInnerOf(instanceId.ToContextPath());
    }

    /// <summary>
    /// Indicates whether this instance identifier and the other one are equal.
    /// </summary>
    public bool Equals(InstanceId other)
    {
        return DataObjectId.Equals(other.DataObjectId)
            && ContextId.Equals(other.ContextId);
    }

    /// <summary>
    /// Indicates whether this instance identifier and a specific object are equal.
    /// </summary>
    public override bool Equals(object obj)
    {
        return obj is InstanceId id && Equals(id);
    }

    /// <summary>
    /// Returns hash code.
    /// </summary>           
    public override int GetHashCode()
    {
        // Hashes the same substituted properties Equals compares, so equal identifiers hash alike
        // even when built by default.
        return HashCode.Combine(DataObjectId, ContextId);            
    }

    /// <summary>
    /// Returns string representation of the instance identifier.
    /// </summary>
    [Localizable(false)]
    public override string ToString() => $"DataObject: {DataObjectId}, Context: ({ContextId})";            

    /// <summary>
    /// Equality comparer.
    /// </summary>
    public static bool operator ==(in InstanceId left, in InstanceId right) => left.Equals(right);        

    /// <summary>
    /// Inequality comparer.
    /// </summary>
    public static bool operator !=(in InstanceId left, in InstanceId right) => !left.Equals(right);

    /// <summary>
    /// Returns context identifier built from the context path of this instance followed by its data object.
    /// </summary>
    public InstanceContextId ToContextId() => InstanceContextId.FromPath(ToContextPath());

    /// <summary>
    /// The data object becomes the new bottom element of the path.
    /// </summary>
    private ContextPath ToContextPath() => ContextId.RootPathId.PushToTail(DataObjectId);
}
