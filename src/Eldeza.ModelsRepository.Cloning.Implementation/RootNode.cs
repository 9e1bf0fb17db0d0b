using Eldeza.Cloning.Data;
using Eldeza.ModelsRepository.Cloning.ReferenceTraverser;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.Cloning.Implementation;

/// <summary>
/// Представляет отдельный шаг обхода ссылочного графа объектов к корневому объекту.
/// </summary>
internal sealed class RootNode : ITraverseNode, IEquatable<RootNode>
{
    /// <summary>
    /// Конструктор класса. Выполняет инициализацию полей класса.
    /// </summary>
    /// <param name="object">Ссылочный объект - корневой объект.</param>
    public RootNode(IReadOnlyRepositoryObject @object)
    {
        Guard.ThrowIf.Argument.IsNull(@object);
        // A root node has no owner, so its identity rests on the object alone.
        Object = @object;
    }

    #region : ITraverseNode implementation :

    /// <remarks>
    ///<note type="implement">Свойство всегда возвращает <see langword="null"/>.</note></remarks>
    public IReadOnlyRepositoryObject? Owner { get; } = null;

    ///<inheritdoc/>
    public IReadOnlyRepositoryObject Object { get; }

    ///<inheritdoc/>
    public void Clone(IRepositoryObjectReflection destination, ICloningSession cloningSession, CloningParameters cloningParameters)
    {
    }

    #region : Equality implementation :

    ///<inheritdoc/>
    public override bool Equals(object? obj) => Equals(obj as RootNode);

    ///<inheritdoc/>
    public override int GetHashCode() => Object.Id.GetHashCode();

    ///<inheritdoc/>
    public bool Equals(RootNode? other)
    {
        if (other == null) return false;
        if (ReferenceEquals(this, other)) return true;
        // Equality and the hash use only the object id, since Owner is always null.
        return Object.Id.Equals(other.Object.Id);
    }

    #endregion
    #endregion
}
