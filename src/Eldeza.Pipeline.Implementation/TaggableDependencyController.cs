/*
 * Wraps a block controller as a dependency. The constructor marks the block taggable and creates
 * one tag for this instance. GetData asks the block for its output with a function that marks the
 * calculation with that tag and returns Mark's result as the actual flag. Changed inputs and
 * prefetch requests are passed straight through.
 */
namespace Eldeza.Pipeline.Implementation;

internal sealed class TaggableDependencyController<TInput, TOutput> : IDependencyController
{
    private readonly IBlockController<TInput, TOutput> _blockController;
    private readonly Func<ICalculationWithTags<TInput, TOutput>, TOutput, (TOutput data, bool actual)>
        _buildResultFunc;

    public TaggableDependencyController(IBlockController<TInput, TOutput> blockController)
    {
        Guard.ThrowIf.Argument.IsNull(blockController);
        _blockController = blockController;
        _blockController.MarkTaggable();

        // Each controller instance gets its own tag, which the function below captures.
        var tag = DependencyTag.Create();

        _buildResultFunc =
            (calculationWithTags, result) =>
            {
                var isTagMarked = calculationWithTags.Mark(tag);
                return (result, isTagMarked);
            };
    }

    public (TOutput data, bool actual) GetData(TInput input)
    {
        Guard.ThrowIf.Argument.IsNull(input);

        return _blockController.GetOutput(input, _buildResultFunc);
    }


    public IReadOnlyCollection<TInput> GetChangedInputs() => _blockController.GetChangedInputs();

    public void AskForPrefetch(TInput input)
    {
        Guard.ThrowIf.Argument.IsNull(input);
        _blockController.AskForPrefetch(input);
    }
}
