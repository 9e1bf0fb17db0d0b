using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Core.State
{
    /// <summary>
    /// Makes the state of a new model.
    /// </summary>
    internal interface IModelStateFactory
    {
        ModelState Create(ModelId modelId);
    }
}
