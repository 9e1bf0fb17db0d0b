namespace Eldeza.Pipeline.Implementation;

/// <summary>
/// A block controller that the scheduler's build tasks build for one input.
/// </summary>
internal interface IBlockController<in TInput> : IBlockController
{
    void Build(TInput input, CancellationToken cancellationToken);
}
