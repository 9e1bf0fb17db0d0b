/*
 * Creates a new model by id. Apply calls CreateModel on the repository state, keeps the returned
 * revert, and builds a result with a model-added event for apply and a model-removed event for
 * revert. IsOverlaps always returns false.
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
    /// When applied creates new model with specified <see cref="ModelId"/>.
    /// </summary>
    public sealed class NewModelOperation : Operation
    {
        public ModelId ModelId { get; }

        public NewModelOperation(ModelId modelId)
        {
            ModelId = modelId;
        }

        internal override OperationResult Apply(IRepositoryStateInternal repositoryState, OperationResultBuilder resultBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(repositoryState, nameof(repositoryState));

            StateChangeRevert revert = repositoryState.CreateModel(ModelId);
            resultBuilder.AppendRevert(revert);

            // The data type is passed as null because creating a model involves no object type.
            return resultBuilder.Build(
                new ModelAddedEventArgs(ModelId), 
                new ModelRemovedEventArgs(ModelId), 
                null);
        }

        public override bool IsOverlaps(Operation other)
        {
            // New model is never overlapped with any operation.
            return false;
        }

        public override int GetOverlapHashCode()
        {
            // Uses the object's own hash, consistent with IsOverlaps never reporting an overlap.
            return GetHashCode();
        }

        public override Type GetNonGenericType()
        {
            return typeof(NewModelOperation);
        }

        [Localizable(false)]
        public override string ToString()
        {
            return $"{nameof(NewModelOperation)}, Id: {ModelId}";
        }
    }
}
