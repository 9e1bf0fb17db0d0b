/*
 * Holds one level of pending child creation: the owner id, the clone source at that level, a set
 * of types, and the ownership fields still to process.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Prisarix.Extensions;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.Implementation.ObjectsFactory
{
    internal sealed class ChildCreationStackRecord
    {
        public readonly HashSet<IDataDescriptor> UpperTypes;

        private readonly Stack<IDataReferenceFieldDescriptor> _childSingleFields;

        internal ChildCreationStackRecord(HashSet<IDataDescriptor> upperTypes, RepositoryObjectId ownerId, IReadOnlyList<IDataReferenceFieldDescriptor> childFields, IReadOnlyRepositoryObject? cloneFrom)
        {
            Guard.ThrowIf.Argument.IsNull(ownerId, nameof(ownerId));
            Guard.ThrowIf.Argument.IsNull(childFields, nameof(childFields));
            Guard.ThrowIf.Argument.IsNull(upperTypes, nameof(upperTypes));

            // The caller's set is kept as is, not copied, so changes made to it elsewhere show
            // here.
            UpperTypes = upperTypes;
            OwnerId = ownerId;
            CloneFrom = cloneFrom;
            // Reversing first puts the first field on top, so for fields [A, B, C] PopField
            // returns A, then B, then C.
            _childSingleFields = new Stack<IDataReferenceFieldDescriptor>(childFields.AsEnumerable().Reverse());
        }

        internal IDataReferenceFieldDescriptor PopField()
        {
            // Stack.Pop throws InvalidOperationException when no field is left, so check IsEmpty
            // first.
            return _childSingleFields.Pop();
        }

        internal RepositoryObjectId OwnerId { get; }

        public IReadOnlyRepositoryObject? CloneFrom { get; }

        internal bool IsEmpty => _childSingleFields.IsEmpty();
    }
}
