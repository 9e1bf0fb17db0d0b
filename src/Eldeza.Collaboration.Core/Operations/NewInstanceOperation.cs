/*
 * Creates one object of a given data type inside an existing model. Apply fetches the modifiable
 * model named by the id's ModelId, creates the object there, records the returned revert, and
 * builds a result whose applied event reports creation and whose revert event reports deletion.
 * IsOverlaps always returns false, so an overlap-based comparer never merges two creations.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Eldeza.Collaboration.Core.Result;
using Eldeza.Collaboration.Core.State;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;

namespace Eldeza.Collaboration.Core.Operations
{
    /// <summary>
    /// When applied creates new instance with specified <see cref="RepositoryObjectId"/> and <see cref="DataType"/>.
    /// </summary>
    public sealed class NewInstanceOperation : Operation
    {
        public RepositoryObjectId RepositoryObjectId { get; }

        public DataTypeId DataType { get; }

        public NewInstanceOperation(RepositoryObjectId repositoryObjectId, DataTypeId dataType)
        {
            Guard.ThrowIf.Argument.IsNull(repositoryObjectId, nameof(repositoryObjectId));
            Guard.ThrowIf.Argument.IsNull(dataType, nameof(dataType));

            RepositoryObjectId = repositoryObjectId;
            DataType = dataType;
        }

        internal override OperationResult Apply(IRepositoryStateInternal repositoryState, OperationResultBuilder resultBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(repositoryState, nameof(repositoryState));

            // CreateObject returns the step that undoes the creation, and it is appended before
            // Build so the builder holds it when the result is produced.
            StateChangeRevert revert = repositoryState.GetModifiableModel(RepositoryObjectId.ModelId).CreateObject(RepositoryObjectId.Id, DataType);
            resultBuilder.AppendRevert(revert);
            
            return resultBuilder.Build(
                new InstanceCreatedEventArgs(RepositoryObjectId),
                new InstanceDeletedEventArgs(RepositoryObjectId),
                DataType);
        }

        public override bool IsOverlaps(Operation other)
        {
            // New instance is never overlapped with any operation.
            return false;
        }

        public override int GetOverlapHashCode()
        {
            // Falls back to the object's own hash because overlap never holds.
            // OverlappedOperationComparer then treats two creations as equal only when they are
            // the same reference.
            return GetHashCode();
        }

        public override Type GetNonGenericType()
        {
            return typeof(NewInstanceOperation);
        }

        [Localizable(false)]
        public override string ToString()
        {
            return
                $"{nameof(NewInstanceOperation)}, " +
                $"Id: {RepositoryObjectId}, " +
                $"Type: {DataType}";
        }
    }
}
