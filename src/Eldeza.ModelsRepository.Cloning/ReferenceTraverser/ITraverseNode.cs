using Eldeza.Cloning.Data;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.Cloning.ReferenceTraverser;

/// <summary>
/// One step of the reference walk: the object it starts from, the object it leads to, and how the
/// step is copied into the destination.
/// </summary>
public interface ITraverseNode
{
    /// <summary>
    /// The object the step starts from; null for the walk's root.
    /// </summary>
    IReadOnlyRepositoryObject? Owner { get; }

    /// <summary>
    /// The object the step leads to; null when it leads to no object.
    /// </summary>
    IReadOnlyRepositoryObject? Object { get; }

    /// <summary>
    /// Copies what this step holds into the destination owner's copy.
    /// </summary>
    void Clone(IRepositoryObjectReflection destination, ICloningSession cloningSession, CloningParameters cloningParameters);
}
