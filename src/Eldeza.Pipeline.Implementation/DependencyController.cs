/*
 * Passes data, changed-input and prefetch requests straight to the wrapped block controller.
 * GetData and AskForPrefetch reject a null input first; GetChangedInputs is forwarded with no
 * check.
 */
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Pipeline.Implementation;

sealed internal class DependencyController<TInput, TOutput> : IDependencyController
{
    private readonly IBlockController<TInput, TOutput> _blockController;

    public DependencyController(IBlockController<TInput, TOutput> blockController)
    {
        Guard.ThrowIf.Argument.IsNull(blockController);

        _blockController = blockController;
    }

    public TOutput GetData(TInput input)
    {
        Guard.ThrowIf.Argument.IsNull(input);

        return _blockController.GetOutput(input);
    }

    public IReadOnlyCollection<TInput> GetChangedInputs()
    {
        return _blockController.GetChangedInputs();
    }

    public void AskForPrefetch(TInput input)
    {
        Guard.ThrowIf.Argument.IsNull(input);

        _blockController.AskForPrefetch(input);
    }
}
