using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Core.Result;

namespace Eldeza.Collaboration.Core.State
{
    /// <summary>
    /// Applies operations to the repository state.
    /// </summary>
    public interface IModelsRepository
    {
        OperationResult ApplyOperation(Operation operation);

        IRepositoryState RepositoryState { get; }
    }
}
