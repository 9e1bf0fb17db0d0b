using Eldeza.Cloning.Data;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Cloning.ReferenceTraverser;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.Cloning.Implementation;

/// <summary>
/// Представляет отдельный шаг обхода ссылочного графа объектов к ссылке на корневой объект.
/// </summary>
internal sealed class ReferenceToRootObjectNode : ITraverseNode, IEquatable<ReferenceToRootObjectNode>
{
    /// <summary>
    /// Конструктор класса. Выполняет инициализацию полей класса.
    /// </summary>
    /// <param name="owner">Ссылочный объект, к которому относится ссылка.</param>
    /// <param name="object">Ссылочный объект - корневой объект.</param>
    public ReferenceToRootObjectNode(IReadOnlyRepositoryObject owner, IReadOnlyRepositoryRootObject @object)
    {
        Guard.ThrowIf.Argument.IsNull(owner);
        Guard.ThrowIf.Argument.IsNull(@object);

        Owner = owner;
        Object = @object;
    }

    #region : ITraverseNode implementation :

    ///<inheritdoc/>
    public IReadOnlyRepositoryObject Owner { get; }

    ///<inheritdoc/>
    public IReadOnlyRepositoryObject Object { get; }

    ///<inheritdoc/>
    public void Clone(IRepositoryObjectReflection destination, ICloningSession cloningSession, CloningParameters cloningParameters)
    {
        // The destination is not used, so only the session is checked.
        Guard.ThrowIf.Argument.IsNull(cloningSession);

        // The root object is restored or cloned only once per session; if the session already has
        // a translation for it, this step does nothing. The cast holds because the constructor
        // accepts only a root object.
        if (!cloningSession.TryGetTranslatedRootObject((IReadOnlyRepositoryRootObject)Object, out _)) cloningSession.RestoreOrCloneRootObject((IReadOnlyRepositoryRootObject)Object);
    }

    #region : Equality implementation :

    ///<inheritdoc/>
    public override bool Equals(object? obj) => Equals(obj as ReferenceToRootObjectNode);

    ///<inheritdoc/>
    public override int GetHashCode() => HashCode.Combine(Owner.Id.GetHashCode(), Object.Id.GetHashCode());

    ///<inheritdoc/>
    public bool Equals(ReferenceToRootObjectNode? other)
    {
        if (other == null) return false;
        if (ReferenceEquals(this, other)) return true;
        // No field id takes part in equality, so all links from one owner to the same root object
        // collapse into a single step.
        if (Owner.Id.Equals(other.Owner.Id)) return Object.Id.Equals(other.Object.Id);
        return false;
    }

    #endregion
    #endregion
}
