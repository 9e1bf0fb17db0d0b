/*
 * Tracks nested creation of child objects as a stack of records, each holding an owner id, the
 * child reference fields still to create, a clone source, and the set of data types open above it.
 * Add pushes a record only when there are child fields, and throws when the type is already open,
 * which stops a type from nesting inside itself. Callers take fields from the top record and then
 * call PopEmptyRecords to drop records with no fields left.
 */
using System.Text;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Implementation.DataSchema;
using Eldeza.ModelsRepository.Objects;
using Prisarix.Extensions;
using Prisarix.Guard;

namespace Eldeza.ModelsRepository.Implementation.ObjectsFactory;

/// <summary>
/// Стек записей о создании дочерних объектов.
/// </summary>
internal sealed class ChildCreationStack
{
    private readonly Stack<ChildCreationStackRecord> _recordStack = new Stack<ChildCreationStackRecord>();

    internal RepositoryObjectId OwnerId => Peek().OwnerId;

    internal IReadOnlyRepositoryObject CloneFrom => Peek().CloneFrom;

    internal bool IsEmpty => _recordStack.IsEmpty();

    internal void Add(IDataDescriptor instanceDescriptor, RepositoryObjectId ownerId,
        IReadOnlyList<IDataReferenceFieldDescriptor> childFields, IReadOnlyRepositoryObject cloneFrom)
    {
        Guard.ThrowIf.Argument.IsNull(ownerId, nameof(ownerId));
        Guard.ThrowIf.Argument.IsNull(childFields, nameof(childFields));
        Guard.ThrowIf.Argument.IsNull(instanceDescriptor, nameof(instanceDescriptor));

        // Nothing is pushed, so a type with no child fields never joins the open-type set.
        if (childFields.Count == 0)
        {
            return;
        }

        // The parent's set is copied, so a record's additions never leak into records below it.
        var upperTypes = IsEmpty
            ? new HashSet<IDataDescriptor>()
            : new HashSet<IDataDescriptor>(Peek().UpperTypes);

        if (upperTypes.Contains(instanceDescriptor))
        {
            // For nesting A, B, then A again, the set holds A and B, and the message lists those
            // types and then A.
            throw new RecursiveNestingException(GetRecursiveNestingPath(upperTypes, instanceDescriptor));
        }

        upperTypes.Add(instanceDescriptor);
        _recordStack.Push(new ChildCreationStackRecord(upperTypes, ownerId, childFields, cloneFrom));
    }

    internal IDataReferenceFieldDescriptor PopChildField()
    {
        return Peek().PopField();
    }

    public void PopEmptyRecords()
    {
        // Stops at the first record that still has fields, so a partly processed parent stays on
        // the stack.
        while (!IsEmpty && Peek().IsEmpty)
        {
            _recordStack.Pop();
        }
    }

    private string GetRecursiveNestingPath(HashSet<IDataDescriptor> dataDescriptors,
        IDataDescriptor recursiveDescriptor)
    {
        var builder = new StringBuilder();
        foreach (var descriptor in dataDescriptors)
        {
            builder.AppendLine(descriptor.DataTypeId.ToString());
        }

        builder.AppendLine(recursiveDescriptor.DataTypeId.ToString());
        return builder.ToString();
    }

    /// <summary>
    /// Stack.Peek throws on an empty stack, so OwnerId, CloneFrom and PopChildField need at least
    /// one record.
    /// </summary>
    private ChildCreationStackRecord Peek()
    {
        return _recordStack.Peek();
    }
}
