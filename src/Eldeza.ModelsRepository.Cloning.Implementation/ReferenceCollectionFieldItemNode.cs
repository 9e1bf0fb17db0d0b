using Eldeza.Cloning.Data;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Cloning.ReferenceTraverser;
using Eldeza.ModelsRepository.Objects;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.ModelsRepository.Cloning.Implementation;

/// <summary>
/// Представляет отдельный шаг обхода ссылочного графа объектов к элементу коллекции.
/// </summary>
internal sealed class ReferenceCollectionFieldItemNode : ITraverseNode, IEquatable<ReferenceCollectionFieldItemNode>
{
    private readonly IDataReferenceCollectionFieldDescriptor _fieldDescriptor;
    private readonly IConcurrentReferenceClonerProvider _clonerProvider;
    private readonly ConstantSet<IReadOnlyRepositoryObject> _sourceReferencesSet;
    private readonly bool _needRemoveExcessReferences;

    /// <summary>
    /// Конструктор класса. Выполняет инициализацию полей класса.
    /// </summary>
    /// <param name="owner">Ссылочный объект, к которому относится элемент коллекции.</param>
    /// <param name="object">Ссылочный объект - элемент коллекции.</param>
    /// <param name="fieldDescriptor">Дескриптор поля, для которого обрабатывается элемент.</param>
    /// <param name="clonerProvider">Поставщик копиковщиков.</param>
    /// <param name="sourceReferencesSet">Множество объектов оригинала, к которым делаются ссылки.</param>
    /// <param name="needRemoveExcessReferences">Признак необходимости удаления из оригинала лишних ссылок.</param>
    public ReferenceCollectionFieldItemNode(
        IReadOnlyRepositoryObject owner, IReadOnlyRepositoryObject @object, IDataReferenceCollectionFieldDescriptor fieldDescriptor,
        IConcurrentReferenceClonerProvider clonerProvider, ConstantSet<IReadOnlyRepositoryObject> sourceReferencesSet, bool needRemoveExcessReferences)
    {
        // The set must be an initialized struct because Clone reads it whenever excess references
        // are removed; object may be null here, unlike the other node kinds, and equality and
        // hashing handle that case.
        Guard.ThrowIf.Argument.IsStructNotInitialized(sourceReferencesSet.IsValid, nameof(sourceReferencesSet));
        Guard.ThrowIf.Argument.IsNull(owner);
        Guard.ThrowIf.Argument.IsNull(fieldDescriptor);
        Guard.ThrowIf.Argument.IsNull(clonerProvider);

        Owner = owner;
        Object = @object;
        _fieldDescriptor = fieldDescriptor;
        _clonerProvider = clonerProvider;
        _sourceReferencesSet = sourceReferencesSet;
        _needRemoveExcessReferences = needRemoveExcessReferences;
    }

    #region : Private methods :

    /// <summary>
    /// Добавляет в коллекцию клона элементы, отсутствующие у оригинала.
    /// </summary>
    /// <param name="destination">Размещение объекта - элемента коллекции клона.</param>
    /// <param name="sourceReference">Объект оригинала, который должен быть элементом коллекции.</param>
    /// <param name="cloningSession">Сессия клонирования.</param>
    /// <param name="cloningParameters">Параметры клонирования.</param>
    private void AddAbsentReferences(IRepositoryObjectReflection destination, IReadOnlyRepositoryObject sourceReference, ICloningSession cloningSession, CloningParameters cloningParameters)
    {
        var cloner = _clonerProvider.GetReferenceCollectionCloner(_fieldDescriptor);
        var rootObject = destination.GetRootObject<IReadWriteRepositoryRootObject>();
        // A cloner may return null, and then nothing is added to the clone's collection.
        if (cloner.CloneObject(rootObject, sourceReference, cloningSession, cloningParameters) is { } clone) destination.AddToReferenceCollection(_fieldDescriptor.FieldId, clone);
    }

    #endregion

    #region : ITraverseNode implementation :

    ///<inheritdoc/>
    public IReadOnlyRepositoryObject Owner { get; }

    ///<inheritdoc/>
    public IReadOnlyRepositoryObject Object { get; }

    #region : Equality implementation :

    ///<inheritdoc/>
    public override bool Equals(object? obj) => Equals(obj as ReferenceCollectionFieldItemNode);

    ///<inheritdoc/>
    public override int GetHashCode() => HashCode.Combine(Owner.Id.GetHashCode(), Object == null ? 0 : Object.Id.GetHashCode(), _fieldDescriptor.FieldId.GetHashCode());

    ///<inheritdoc/>
    public bool Equals(ReferenceCollectionFieldItemNode? other)
    {
        if (other == null) return false;
        if (ReferenceEquals(this, other)) return true;
        // Equality goes by the ids of owner and object plus the field id, so two nodes built
        // separately for the same collection item count as one step.
        return Owner.Id.Equals(other.Owner.Id) && CompareNullableObjects(Object, other.Object) && _fieldDescriptor.FieldId.Equals(other._fieldDescriptor.FieldId);
    }

    /// <summary>
    /// Two null objects are equal; a null and a non-null object are never equal.
    /// </summary>
    private static bool CompareNullableObjects(IReadOnlyRepositoryObject? left, IReadOnlyRepositoryObject? right)
    {
        if (left == null && right == null) return true;
        if (left != null && right != null) return left.Id.Equals(right.Id);
        return false;
    }

    #endregion

    ///<inheritdoc/>
    /// <remarks>
    ///<note type="implement">Метод не выполняет проверку аргументов.</note></remarks>
    public void Clone(IRepositoryObjectReflection destination, ICloningSession cloningSession, CloningParameters cloningParameters)
    {
        // The item is added first, so the removal pass below sees it and keeps it, since its
        // source is in the set of original references. An empty collection's node holds no item.
        if (Object is not null) AddAbsentReferences(destination, Object, cloningSession, cloningParameters);

        // Without the flag the clone's collection only grows; items the original no longer holds
        // stay in place.
        if (!_needRemoveExcessReferences) return;

        var fieldId = _fieldDescriptor.FieldId;
        // A missing collection on the clone means there is nothing to prune.
        if (destination.GetCollectionReferences<IReadWriteRepositoryObject>(fieldId).ToList() is not { } clonedObjects) return;

        foreach (var clonedObject in clonedObjects)
        {
            // Only items that the session can map back to a source object are judged; items with
            // no translation are left untouched. For example, if the original references A and B
            // and the clone holds copies of A, B and C, only the copy of C is removed.
            if (cloningSession.TryGetTranslatedObject(clonedObject.AsReadOnly(), out var sourceObject) && !_sourceReferencesSet.Contains(sourceObject)) destination.RemoveFromReferenceCollection(fieldId, clonedObject);
        }
    }
    #endregion
}
