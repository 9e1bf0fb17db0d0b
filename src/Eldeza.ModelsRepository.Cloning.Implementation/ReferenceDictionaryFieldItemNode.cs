/*
 * Models one traversal step that reaches a single entry of a reference dictionary field. The node
 * holds the owning object, the referenced object and the field descriptor. Clone gets the
 * dictionary cloner for that field from the provider and clones the referenced object inside the
 * destination's root object. It then stores the result in the destination's dictionary under the
 * field's key type. Equality and hashing use the owner id, object id and field id, so two nodes
 * built for the same entry match in hash-based collections.
 */
using Eldeza.Cloning.Data;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Cloning.ReferenceTraverser;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.Cloning.Implementation;

/// <summary>
/// Представляет отдельный шаг обхода ссылочного графа объектов к элементу словаря.
/// </summary>
internal sealed class ReferenceDictionaryFieldItemNode : ITraverseNode, IEquatable<ReferenceDictionaryFieldItemNode>
{
    /// <summary>
    /// Supplies both the field id and the key type used when the clone is stored in the dictionary.
    /// </summary>
    private readonly IDataReferenceDictionaryFieldDescriptor _fieldDescriptor;
    private readonly IConcurrentReferenceClonerProvider _clonerProvider;

    /// <summary>
    /// Конструктор класса. Выполняет инициализацию полей класса.
    /// </summary>
    /// <param name="owner">Ссылочный объект, к которому относится элемент словаря.</param>
    /// <param name="object">Ссылочный объект - элемент словаря.</param>
    /// <param name="fieldDescriptor">Дескриптор поля, для которого обрабатывается элемент.</param>
    /// <param name="clonerProvider">Поставщик копиковщиков.</param>
    public ReferenceDictionaryFieldItemNode(
        IReadOnlyRepositoryObject owner, IReadOnlyRepositoryObject @object, IDataReferenceDictionaryFieldDescriptor fieldDescriptor, IConcurrentReferenceClonerProvider clonerProvider)
    {
        Guard.ThrowIf.Argument.IsNull(owner);
        // Unlike the collection item node, a dictionary node always needs an item, because Clone
        // and the hash read Object.Id without a null check.
        Guard.ThrowIf.Argument.IsNull(@object);
        Guard.ThrowIf.Argument.IsNull(fieldDescriptor);
        Guard.ThrowIf.Argument.IsNull(clonerProvider);

        Owner = owner;
        Object = @object;
        _fieldDescriptor = fieldDescriptor;
        _clonerProvider = clonerProvider;
    }

    #region : ITraverseNode implementation :

    ///<inheritdoc/>
    public IReadOnlyRepositoryObject Owner { get; }

    ///<inheritdoc/>
    public IReadOnlyRepositoryObject Object { get; }

    ///<inheritdoc/>
    public void Clone(IRepositoryObjectReflection destination, ICloningSession cloningSession, CloningParameters cloningParameters)
    {
        Guard.ThrowIf.Argument.IsNull(destination);
        Guard.ThrowIf.Argument.IsNull(cloningSession);
        Guard.ThrowIf.Argument.IsNull(cloningParameters);

        // The cloner is looked up on each call by this node's field descriptor.
        var cloner = _clonerProvider.GetReferenceDictionaryCloner(_fieldDescriptor);
        var rootObject = destination.GetRootObject<IReadWriteRepositoryRootObject>();
        // A null result from the cloner leaves the dictionary untouched; a non-null clone is set
        // under the field's key type.
        if (cloner.CloneObject(rootObject, Object, cloningSession, cloningParameters) is { } clone) destination.SetToReferenceDictionary(_fieldDescriptor.FieldId, _fieldDescriptor.KeyType, clone);
    }

    #region : Equality implementation :

    ///<inheritdoc/>
    public override bool Equals(object? obj) => Equals(obj as ReferenceDictionaryFieldItemNode);

    ///<inheritdoc/>
    public override int GetHashCode() => HashCode.Combine(Owner.Id.GetHashCode(), Object.Id.GetHashCode(), _fieldDescriptor.FieldId.GetHashCode());

    ///<inheritdoc/>
    public bool Equals(ReferenceDictionaryFieldItemNode? other)
    {
        if (other == null) return false;
        if (ReferenceEquals(this, other)) return true;
        // Ids are compared owner first, then object, then field; any mismatch falls through to the
        // false return below.
        if (Owner.Id.Equals(other.Owner.Id))
        {
            if (Object.Id.Equals(other.Object.Id)) return _fieldDescriptor.FieldId.Equals(other._fieldDescriptor.FieldId);
        }
        return false;
    }

    #endregion
    #endregion
}
