using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Core.State
{
    /// <summary>
    /// The models of the repository, read only.
    /// </summary>
    public interface IRepositoryState
    {
        /// <summary>
        /// Ids of the root objects of all models.
        /// </summary>
        IEnumerable<RepositoryObjectId> GetModelRootsIds();

        IModelState GetModel(ModelId modelId);

        bool TryGetModel(ModelId modelId, [MaybeNullWhen(false)] out IModelState modelState);
    }
}
