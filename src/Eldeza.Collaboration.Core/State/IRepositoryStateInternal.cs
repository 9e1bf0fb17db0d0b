using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Core.State
{
    /// <summary>
    /// The models of the repository, as operations change them.
    /// </summary>
    internal interface IRepositoryStateInternal : IRepositoryState
    {
        IModelStateInternal GetModifiableModel(ModelId modelId);

        StateChangeRevert CreateModel(ModelId modelId);
    }
}
