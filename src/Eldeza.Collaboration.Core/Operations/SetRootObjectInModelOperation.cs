/*
 * Makes one object the root of its model and keeps a way to undo that. Apply reads the model's
 * current root, sets the new one, hands the state change's revert to the result builder, and
 * builds the result with one event for the change and one for its reverse. Any two such operations
 * on the same model overlap, and the overlap hash is taken from the model id alone.
 */
using System;
using System.ComponentModel;
using Eldeza.Collaboration.Core.Result;
using Eldeza.Collaboration.Core.State;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;

namespace Eldeza.Collaboration.Core.Operations
{
    /// <summary>
    /// When applied makes <see cref="RootObject"/> the root object of its model; a model's root is set once.
    /// </summary>
    public sealed class SetRootObjectInModelOperation : Operation
    {
        public RepositoryObjectId RootObject { get; }

        public SetRootObjectInModelOperation(RepositoryObjectId rootObject)
        {
            Guard.ThrowIf.Argument.IsNull(rootObject, nameof(rootObject));

            RootObject = rootObject;
        }

        internal override OperationResult Apply(IRepositoryStateInternal repositoryState, OperationResultBuilder resultBuilder)
        {
            Guard.ThrowIf.Argument.IsNull(repositoryState, nameof(repositoryState));

            IModelStateInternal modelState = repositoryState.GetModifiableModel(RootObject.ModelId);
            // The old root has to be read before the set, since both events name it.
            var oldRoot = new RepositoryObjectId(RootObject.ModelId, modelState.GetRootObject());
            resultBuilder.AppendRevert(modelState.SetRootObjectId(RootObject.Id));

            // The first event args go from the old root to the new one; the second swap them for
            // the revert.
            return resultBuilder.Build(
                new RootModelObjectIdSetEventArgs(RootObject.ModelId, oldRoot, RootObject),
                new RootModelObjectIdSetEventArgs(RootObject.ModelId, RootObject, oldRoot),
                null);
        }

        /// <summary>
        /// Sets of the root of the same model overlap whatever the root.
        /// </summary>
        public override bool IsOverlaps(Operation other)
        {
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));

            return other is SetRootObjectInModelOperation setRootObjectInModelOperation &&
                   RootObject.ModelId.Equals(setRootObjectInModelOperation.RootObject.ModelId);
        }

        public override int GetOverlapHashCode()
        {
            // Only the model id is hashed, as in IsOverlaps: two sets of one model with different
            // roots must hash alike.
            return RootObject.ModelId.GetHashCode();
        }

        public override Type GetNonGenericType()
        {
            return typeof(SetRootObjectInModelOperation);
        }

        [Localizable(false)]
        public override string ToString()
        {
            return $"{nameof(SetRootObjectInModelOperation)}, Root: {RootObject}";
        }
    }
}
