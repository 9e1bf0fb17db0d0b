/*
 * Holds the model states of the repository, keyed by model id. CreateModel builds a state through
 * the factory, stores it and returns a revert that removes it again. GetModel and
 * GetModifiableModel return the same stored instance and throw KeyNotFoundException for an unknown
 * id, so TryGetModel is the way to probe. The dictionary is the only shared state that these
 * methods read and change.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Eldeza.Collaboration.Core.Result;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Core.State
{
    [InstancePerRequest(typeof(IDataProviderLifetimeTag))]
    internal sealed class RepositoryState : IRepositoryStateInternal
    {
        private readonly IModelStateFactory _modelStateFactory;
        private readonly Dictionary<ModelId, ModelState> _models = new Dictionary<ModelId, ModelState>();

        public RepositoryState(IModelStateFactory modelStateFactory)
        {
            ThrowIf.Argument.IsNull(modelStateFactory, nameof(modelStateFactory));
            
            _modelStateFactory = modelStateFactory;
        }

        public IEnumerable<RepositoryObjectId> GetModelRootsIds()
        {
            // The query is deferred: each enumeration reads the current dictionary, and changing
            // the dictionary during enumeration throws InvalidOperationException.
            return _models.Select(pair => new RepositoryObjectId(pair.Key, pair.Value.GetRootObject()));
        }

        public IModelState GetModel(ModelId modelId)
        {
            return _models[modelId];
        }

        public bool TryGetModel(ModelId modelId, [MaybeNullWhen(false)] out IModelState modelState)
        {
            var foundResult = _models.TryGetValue(modelId, out var result);
            // When no model is found, result is null and foundResult is false.
            modelState = result;
            return foundResult;
        }

        public IModelStateInternal GetModifiableModel(ModelId modelId)
        {
            return _models[modelId];
        }

        public StateChangeRevert CreateModel(ModelId modelId)
        {
            var modelState = _modelStateFactory.Create(modelId);
            // A duplicate id throws ArgumentException here, after the factory has run and before
            // any revert exists.
            _models.Add(modelId, modelState);

            return new StateChangeRevert(() =>
            {
                // The revert captures modelId and removes the entry by that id, whatever state is
                // stored under it at that time.
                _models.Remove(modelId);
            });
        }
    }
}
