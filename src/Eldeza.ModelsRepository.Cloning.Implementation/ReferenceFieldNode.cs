/*
 * Models one traversal step that reaches the target of a single-reference field, holding the
 * owning object, the referenced object and the field descriptor. Clone gets the reference cloner
 * for the field from the provider and clones the referenced object within the destination's root
 * object. It then assigns the result to that field of the destination. Equality and hashing
 * combine the owner id, the referenced object id and the field id, so two nodes for the same link
 * compare equal.
 */
using Eldeza.Cloning.Data;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Cloning.ReferenceTraverser;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.Cloning.Implementation;

/// <summary>
/// Представляет отдельный шаг обхода ссылочного графа объектов к ссылочному полю.
/// </summary>
internal sealed class ReferenceFieldNode : ITraverseNode, IEquatable<ReferenceFieldNode>
{
    private readonly IDataReferenceFieldDescriptor _fieldDescriptor;
    private readonly IConcurrentReferenceClonerProvider _clonerProvider;

    /// <summary>
    /// Конструктор класса. Выполняет инициализацию полей класса.
    /// </summary>
    /// <param name="owner">Ссылочный объект, к которому относится ссылка.</param>
    /// <param name="object">Ссылочный объект.</param>
    /// <param name="fieldDescriptor">Дескриптор поля, для которого обрабатывается ссылка.</param>
    /// <param name="clonerProvider">Поставщик копиковщиков.</param>
    public ReferenceFieldNode(
        IReadOnlyRepositoryObject owner, IReadOnlyRepositoryObject @object, IDataReferenceFieldDescriptor fieldDescriptor, IConcurrentReferenceClonerProvider clonerProvider)
    {
        Guard.ThrowIf.Argument.IsNull(owner);
        // Object must be non-null because Clone passes it to the cloner, and the hash and equality
        // read its Id.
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

        var cloner = _clonerProvider.GetReferenceCloner(_fieldDescriptor);
        // The clone is produced in the context of the destination's root object, read as a
        // writable root.
        var rootObject = destination.GetRootObject<IReadWriteRepositoryRootObject>();
        var clone = cloner.CloneObject(rootObject, Object, cloningSession, cloningParameters);
        // The cloner's result goes straight to the field with no null check, whereas the
        // dictionary item node skips the write when the cloner returns null.
        destination.SetReferenceObject(_fieldDescriptor.FieldId, clone);
    }

    #region : Equality implementation :

    ///<inheritdoc/>
    public override bool Equals(object? obj) => Equals(obj as ReferenceFieldNode);

    ///<inheritdoc/>
    public override int GetHashCode() => HashCode.Combine(Owner.Id.GetHashCode(), Object.Id.GetHashCode(), _fieldDescriptor.FieldId.GetHashCode());

    ///<inheritdoc/>
    public bool Equals(ReferenceFieldNode? other)
    {
        if (other == null) return false;
        if (ReferenceEquals(this, other)) return true;
        // Owner, object and field ids must all match; otherwise control reaches the false return.
        if (Owner.Id.Equals(other.Owner.Id))
        {
            if (Object.Id.Equals(other.Object.Id)) return _fieldDescriptor.FieldId.Equals(other._fieldDescriptor.FieldId);
        }
        return false;
    }

    #endregion
    #endregion
}
