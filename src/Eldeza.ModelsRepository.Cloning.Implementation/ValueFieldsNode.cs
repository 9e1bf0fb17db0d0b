using Eldeza.Cloning.Data;
using Eldeza.ModelsRepository.Cloning.ReferenceTraverser;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.Cloning.Implementation;

/// <summary>
/// Представляет метод обхода значений полей объекта.
/// </summary>
internal sealed class ValueFieldsNode : ITraverseNode, IEquatable<ValueFieldsNode>
{
    /// <summary>
    /// Used for every value field in Clone, one copy call per field.
    /// </summary>
    private readonly IConcurrentFieldCopiersAccessor _fieldCopiersAccessor;

    /// <summary>
    /// Конструктор класса. Выполняет инициализацию полей класса.
    /// </summary>
    /// <param name="owner">Объект, значения полей которого должны быть обработаны.</param>
    /// <param name="fieldCopiersAccessor">Поставщик копиковщиков полей объекта.</param>
    public ValueFieldsNode(IReadOnlyRepositoryObject owner, IConcurrentFieldCopiersAccessor fieldCopiersAccessor)
    {
        Guard.ThrowIf.Argument.IsNull(owner);
        Guard.ThrowIf.Argument.IsNull(fieldCopiersAccessor);

        Owner = owner;
        _fieldCopiersAccessor = fieldCopiersAccessor;
    }

    #region : ITraverseNode implementation :

    ///<inheritdoc/>
    public IReadOnlyRepositoryObject Owner { get; }

    /// <remarks>
    ///<note type="implement">Свойство всегда возвращает <see langword="null"/>.</note></remarks>
    public IReadOnlyRepositoryObject? Object { get; } = null;

    ///<inheritdoc/>
    public void Clone(IRepositoryObjectReflection destination, ICloningSession cloningSession, CloningParameters cloningParameters)
    {
        // Only the destination is checked; the session and parameters are not used by this step.
        Guard.ThrowIf.Argument.IsNull(destination);

        var sourceReflection = Owner.GetObjectReflection();
        // Fields come from the source's data descriptor, so the destination is assumed to expose
        // the same value fields.
        foreach (var field in sourceReflection.DataDescriptor.ValueFields) _fieldCopiersAccessor.CopyValueField(sourceReflection, destination, field);
    }

    #region : Equality implementation :

    ///<inheritdoc/>
    public override bool Equals(object? obj) => Equals(obj as ValueFieldsNode);

    ///<inheritdoc/>
    public override int GetHashCode() => Owner.Id.GetHashCode();

    ///<inheritdoc/>
    public bool Equals(ValueFieldsNode? other)
    {
        if (other == null) return false;
        if (ReferenceEquals(this, other)) return true;
        // Equality and the hash use only the owner id, since Object is always null; this yields at
        // most one value-copy step per object.
        return Owner.Id.Equals(other.Owner.Id);
    }

    #endregion
    #endregion
}
