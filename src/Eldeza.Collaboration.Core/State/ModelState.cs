/*
 * Holds the objects of one model, keyed by object id, together with the id of the model's root
 * object. SetRootObjectId and CreateObject change this state and each returns a StateChangeRevert
 * whose closure undoes that one change. The other methods only read the shared dictionary;
 * GetModifiableObject returns the same entry as GetObject, typed for modification.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Fields;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Collaboration.Core.State
{
    internal sealed class ModelState : IModelStateInternal
    {
        private readonly ModelId _modelId;
        private readonly IConcurrentRepositoryDataSchema _dataSchema;
        private readonly IFieldFactory _fieldFactory;
        private readonly Dictionary<ModelObjectId, ObjectState> _modelObjects = new();
        private ModelObjectId _rootObjectId;

        public ModelState(ModelId modelId, IConcurrentRepositoryDataSchema dataSchema, IFieldFactory fieldFactory)
        {
            Guard.ThrowIf.Argument.IsNull(fieldFactory);
            Guard.ThrowIf.Argument.IsNull(dataSchema);

            _modelId = modelId;
            _dataSchema = dataSchema;
            _fieldFactory = fieldFactory;

            // The root starts as an id built from Guid.Empty, and SetRootObjectId accepts a new
            // root only while this id reports IsNull.
            _rootObjectId = new(Guid.Empty);
        }

        public ModelObjectId GetRootObject() => _rootObjectId;

        public IEnumerable<IObjectState> GetObjects() => _modelObjects.Values;

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException for an unknown id; TryGetObject is
        /// the non-throwing lookup.
        /// </summary>
        public IObjectState GetObject(ModelObjectId objectId) => _modelObjects[objectId];

        public bool TryGetObject(ModelObjectId objectId, [MaybeNullWhen(false)] out IObjectState objectState)
        {
            var result = _modelObjects.TryGetValue(objectId, out var internalState);
            objectState = internalState;
            return result;
        }

        public StateChangeRevert SetRootObjectId(ModelObjectId objectId)
        {
            // A root can be set only once, so the second call throws and the state is left
            // unchanged.
            if (!_rootObjectId.IsNull)
            {
                throw new InvalidOperationException(
                    $"Root object of model can't be reset, modelId:'{_modelId}', " +
                    $"current root:'{_rootObjectId}', new root:'{objectId}'");
            }

            var oldValue = _rootObjectId;
            _rootObjectId = objectId;

            // The closure restores the captured initial value, so running the revert lets
            // SetRootObjectId accept a root again.
            return new StateChangeRevert(() => _rootObjectId = oldValue);
        }

        public StateChangeRevert CreateObject(ModelObjectId objectId, DataTypeId dataType)
        {
            Guard.ThrowIf.Argument.IsNull(dataType);

            var repositoryObjectId = new RepositoryObjectId(_modelId, objectId);
            var objectState = new ObjectState(repositoryObjectId, _dataSchema.GetData(dataType), _fieldFactory);

            // Add throws on a duplicate id, so a revert is returned only after the insert has
            // succeeded, and it removes just that id.
            _modelObjects.Add(objectId, objectState);
            return new StateChangeRevert(() => _modelObjects.Remove(objectId));
        }

        public IObjectStateInternal GetModifiableObject(ModelObjectId objectId) => _modelObjects[objectId];
    }
}
