namespace Eldeza.Constructions.Commands;

/// <summary>
/// The kinds of <see cref="ObjectConstructionState"/>.
/// </summary>
public enum ObjectConstructionStateKind
{
    /// <summary>
    /// The object can be bound to a construction; it may have a current one.
    /// </summary>
    Bindable,

    /// <summary>
    /// The object's binding is propagated from its owner with the owner's construction.
    /// </summary>
    InheritedBinding,

    /// <summary>
    /// The object is bound to a construction through its owner.
    /// </summary>
    BoundThroughOwner,

    /// <summary>
    /// The object is a construction.
    /// </summary>
    Construction,

    /// <summary>
    /// The object holds a construction tree of its own.
    /// </summary>
    InstanceWithTree,

    /// <summary>
    /// No object has the given id.
    /// </summary>
    NotFound
}
